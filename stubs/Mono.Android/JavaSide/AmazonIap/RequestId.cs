// Java side of com.amazon.device.iap.model.RequestId (Amazon IAP SDK 2.x): a unique request id; toString() is its text.
using System;

namespace JavaSide.AmazonIap
{
	[JavaClass ("com/amazon/device/iap/model/RequestId")]
	public sealed class RequestId
	{
		readonly string id = Guid.NewGuid ().ToString ();

		public Org.Json.JSONObject toJSON () => new Org.Json.JSONObject ().Set ("requestId", id);

		public override string ToString () => id;
	}
}
