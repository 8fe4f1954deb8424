/*
 * Holds a record list of Runnum items; sign-up increments the first one's count.
 */
using System.Collections.Generic;

namespace SelviNia
{
    public class RecordRunnum
    {
        public RecordRunnum()
        {
        }


        public List<Runnum> record { get; set; }
    }
}
