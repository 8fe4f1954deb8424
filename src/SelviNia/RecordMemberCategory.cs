/*
 * Holds a record list of MemberCategory items from a JSON record array.
 */
using System.Collections.Generic;

namespace SelviNia
{
    public class RecordMemberCategory
    {
        public RecordMemberCategory()
        {
        }


        public List<MemberCategory> record { get; set; }
    }
}
