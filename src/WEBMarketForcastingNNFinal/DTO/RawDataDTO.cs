/*
 * Holds one instrument's ID and its list of daily price records.
 */
using System.Collections.Generic;

namespace DTO
{
    public class RawDataDTO
    {
        public string ID { get; set; }
        public List<RawRecordDTO> RawRecords { get; set; } = new List<RawRecordDTO>();
    }
}
