/*
 * Sends JSON requests to a payment gateway through one shared HttpClient, with the root URI taken
 * from the GatewayRootUri app setting. Authenticate has to run first: the token it stores in
 * gatewayToken goes out as a Bearer header on every later Call. Each public method goes through
 * Call. Call returns the parsed reply only when its is_succeeded flag is true. Otherwise it
 * returns null and, unless silent is set, shows the gateway's msg or the innermost exception
 * message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The payment gateway's client. Authenticate keeps the gateway token for the later calls. On a
/// failure the lists come back null and the other methods false; unless silent, the failure is
/// also shown.
/// </summary>
public static class GatewayClient
{
	public sealed class BusinessTypeItem
	{
		public string code { get; set; }
		public string name { get; set; }
	}

	public sealed class DistrictItem
	{
		public string code { get; set; }
		public string name { get; set; }
	}

	public sealed class MerchantRequest
	{
		public string id { get; set; }
		public string vendor_id { get; set; }
		public string type { get; set; }
		public string register_number { get; set; }
		public string company_name { get; set; }
		public string name { get; set; }
		public string owner_first_name { get; set; }
		public string owner_last_name { get; set; }
		public string first_name { get; set; }
		public string last_name { get; set; }
		public string business_name { get; set; }
		public string city { get; set; }
		public string district { get; set; }
		public string address { get; set; }
		public string phone { get; set; }
		public string email { get; set; }
		public string mcc_code { get; set; }
	}

	private static readonly HttpClient client = new HttpClient();
	/// <summary>
	/// While this is empty, Call sends no Authorization header.
	/// </summary>
	private static string gatewayToken = string.Empty;

	public static bool Authenticate(string merchantNumber, bool silent)
	{
		JObject reply = Call(HttpMethod.Post, "auth", new { merchant_number = merchantNumber }, silent);
		if (reply == null)
			return false;
		gatewayToken = (string)reply["token"];
		return true;
	}

	public static List<BusinessTypeItem> GetBusinessTypes(bool silent)
	{
		JObject reply = Call(HttpMethod.Get, "business_types", null, silent);
		return reply == null ? null : reply["items"].ToObject<List<BusinessTypeItem>>();
	}

	public static List<DistrictItem> GetDistricts(string code, bool silent)
	{
		// The code is appended to the path unchanged, so code "12" requests districts/12.
		JObject reply = Call(HttpMethod.Get, "districts/" + code, null, silent);
		return reply == null ? null : reply["items"].ToObject<List<DistrictItem>>();
	}

	public static bool SendMerchantRequest(MerchantRequest request, out MerchantRequest response, bool silent)
	{
		JObject reply = Call(HttpMethod.Post, "merchants", request, silent);
		// The whole reply object is mapped onto MerchantRequest, and response is null exactly when
		// false is returned.
		response = reply == null ? null : reply.ToObject<MerchantRequest>();
		return reply != null;
	}

	/// <summary>
	/// Returns the reply, or null when the call failed.
	/// </summary>
	private static JObject Call(HttpMethod method, string path, object body, bool silent)
	{
		string error;
		try
		{
			HttpRequestMessage message = new HttpRequestMessage(method, ConfigurationManager.AppSettings["GatewayRootUri"] + path);
			if (gatewayToken != string.Empty)
				message.Headers.Authorization = new AuthenticationHeaderValue("Bearer", gatewayToken);
			if (body != null)
				message.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
			// The HTTP status code is not checked: the body is parsed, and its is_succeeded field
			// decides the outcome. Each .Result blocks the calling thread until the body has been
			// read.
			JObject reply = JObject.Parse(client.SendAsync(message).Result.Content.ReadAsStringAsync().Result);
			if ((bool)reply["is_succeeded"])
				return reply;
			error = (string)reply["msg"];
		}
		catch (Exception ex)
		{
			// GetBaseException unwraps the AggregateException that .Result throws, so the
			// underlying network or parse message is shown.
			error = ex.GetBaseException().Message;
		}
		if (!silent)
			MessageBox.Show(error);
		return null;
	}
}
