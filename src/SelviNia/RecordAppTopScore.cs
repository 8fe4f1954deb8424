/*
 * Holds a record list of AppTopScore items from a JSON record array.
 */
using System.Collections.Generic;

namespace SelviNia
{
    public class RecordAppTopScore
    {
        public RecordAppTopScore()
        {
        }


        public List<AppTopScore> record { get; set; }
    }
}
