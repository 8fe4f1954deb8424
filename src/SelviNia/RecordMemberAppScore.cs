/*
 * Holds a record list of MemberAppScore items from a JSON record array.
 */
using System.Collections.Generic;

namespace SelviNia
{
    public class RecordMemberAppScore
    {
        public RecordMemberAppScore()
        {
        }


        public List<MemberAppScore> record { get; set; }
    }
}
