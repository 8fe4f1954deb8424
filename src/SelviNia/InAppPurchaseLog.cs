/*
 * Purchase log entry: member id, app id, details and transaction time, all stored as strings.
 */
using System;

namespace SelviNia
{
		public class InAppPurchaseLog
		{
				public InAppPurchaseLog ()
				{
				}

				public String aaid { get; set;}
				public String appid { get; set;}
				public String details { get; set;}
				public String transactionDateTime { get; set;}
		}
}
