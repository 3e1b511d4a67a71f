/*
 * Binds native functions of the welvabex library that look up the pay operator and gift ids and
 * place orders, with order results returned through a callback.
 */
using UnityEngine;
using System.Runtime.InteropServices;

namespace welvabex
{
	public class LyPay_c
	{


		/// <summary>
		/// Native code calls this with the payment result as a string, so the passed delegate must
		/// stay referenced until it fires, or it may be garbage collected.
		/// </summary>
		internal delegate void COnPayFinishCallback (string payResponseStr);

		[DllImport("welvabex")] internal static extern int Welvabex_Pay_getPayOperator ();

		[DllImport("welvabex")] internal static extern int Welvabex_Pay_getGiftId (string giftName);

		[DllImport("welvabex")] internal static extern int Welvabex_Pay_orderPay (int payId, COnPayFinishCallback onPayFinishCallback);

        /// <summary>
        /// Same as Welvabex_Pay_orderPay, with extra user data passed along with the order.
        /// </summary>
        [DllImport("welvabex")] internal static extern int Welvabex_Pay_orderPay2(int payId, string userdata, COnPayFinishCallback onPayFinishCallback);
    }
}
