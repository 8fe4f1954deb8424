/*
 * Holds a record list of Member items; sign-up reads the first one.
 */
using System.Collections.Generic;

namespace SelviNia
{
    public class RecordMember
    {
        public RecordMember()
        {
        }


        public List<Member> record { get; set; }
    }
}
