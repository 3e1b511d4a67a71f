// Stand-in for the Ly SDK (welvabex): LyPay. There is no payment channel here, so every order ends unpaid.
using UnityEngine;

namespace welvabex
{
    public static class LyPay
    {
        /// <summary>0: no payment operator.</summary>
        public static int getPayOperator()
        {
            return 0;
        }

        /// <summary>-1: no gift of that name.</summary>
        public static int getGiftId(string giftName)
        {
            return -1;
        }

        public static void orderPay(int payId, OnPayFinishCallback callback)
        {
            orderPay2(payId, null, callback);
        }

        public static void orderPay2(int payId, string userdata, OnPayFinishCallback callback)
        {
            Debug.Log("[LyPay] order " + payId + ": not paid");
            if (callback != null)
            {
                callback(false, "{\"payId\":" + payId + ",\"result\":\"fail\"}");
            }
        }
    }
}
