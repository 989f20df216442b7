/*
 * Callback that reports which account types succeeded and which failed, as two separate lists.
 */
using System.Collections.Generic;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void AccountTypeListResult(List<AccountType> successList, List<AccountType> failList);
}
