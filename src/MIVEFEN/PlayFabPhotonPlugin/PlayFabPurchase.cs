using System;
using System.Collections.Generic;
using MIVEFEN.LitJson;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.Purchasing;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    /// <summary>
    /// Validates Google Play store receipts through PlayFab. A purchase is kept in PlayerPrefs until
    /// the server has taken it (validated, or told the receipt was already used), so ResendPurchase
    /// can send it again later.
    /// </summary>
    public static class PlayFabPurchase
    {
        /// <summary>
        /// Transaction id to receipt for every purchase not yet taken by the server.
        /// </summary>
        static readonly string pendingPurchasesPrefName = PlayFabHelper.prefixPlayerPref + "PendingPurchases";

        public static void ProcessPurchase(PurchaseEventArgs args, Action<ValidateGooglePlayPurchaseResult> onSuccess, Action<ErrorType, string> onFail)
        {
            ProcessPurchase(args.purchasedProduct.receipt, args.purchasedProduct.transactionID, onSuccess, onFail);
        }

        public static void ProcessPurchase(string receipt, string transactionId, Action<ValidateGooglePlayPurchaseResult> onSuccess, Action<ErrorType, string> onFail)
        {
            ValidateGooglePlayPurchaseRequest request;
            try
            {
                request = CreateRequest(receipt);
            }
            catch (Exception e)
            {
                // A receipt that is not a store receipt can never validate, so it is not kept.
                if (onFail != null)
                {
                    onFail(ErrorType.InvalidParams, e.Message);
                }
                return;
            }
            Dictionary<string, string> pending = LoadPending();
            pending[transactionId] = receipt;
            SavePending(pending);
            Validate(transactionId, request, onSuccess, onFail);
        }

        /// <summary>
        /// Sends every kept purchase again, for example after the next login.
        /// </summary>
        public static void ResendPurchase()
        {
            foreach (KeyValuePair<string, string> purchase in LoadPending())
            {
                Validate(purchase.Key, CreateRequest(purchase.Value), null, null);
            }
        }

        /// <summary>
        /// The store receipt is a JSON object whose Payload, for Google Play, is itself JSON holding
        /// the purchase data ("json") and its signature.
        /// </summary>
        static ValidateGooglePlayPurchaseRequest CreateRequest(string receipt)
        {
            JsonData payload = JsonMapper.ToObject((string)JsonMapper.ToObject(receipt)["Payload"]);
            return new ValidateGooglePlayPurchaseRequest
            {
                ReceiptJson = (string)payload["json"],
                Signature = (string)payload["signature"]
            };
        }

        static void Validate(string transactionId, ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> onSuccess, Action<ErrorType, string> onFail)
        {
            ErrorType access = PlayFabHelper.CheckAccess();
            if (access != ErrorType.None)
            {
                if (onFail != null)
                {
                    onFail(access, string.Empty);
                }
                return;
            }
            PlayFabClientAPI.ValidateGooglePlayPurchase(request, result =>
            {
                RemovePending(transactionId);
                if (onSuccess != null)
                {
                    onSuccess(result);
                }
            }, error =>
            {
                ErrorType errorType = PlayFabHelper.ToErrorType(error);
                if (errorType == ErrorType.ReceiptAlreadyUsed)
                {
                    RemovePending(transactionId);
                }
                if (onFail != null)
                {
                    onFail(errorType, error.ErrorMessage);
                }
            });
        }

        static Dictionary<string, string> LoadPending()
        {
            return JsonMapper.ToObject<Dictionary<string, string>>(PlayerPrefs.GetString(pendingPurchasesPrefName)) ?? new Dictionary<string, string>();
        }

        static void SavePending(Dictionary<string, string> pending)
        {
            PlayerPrefs.SetString(pendingPurchasesPrefName, JsonMapper.ToJson(pending));
        }

        static void RemovePending(string transactionId)
        {
            Dictionary<string, string> pending = LoadPending();
            pending.Remove(transactionId);
            SavePending(pending);
        }
    }
}
