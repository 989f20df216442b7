/*
 * Callback that receives a single DateTime value.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate void DateTimeResult(DateTime dateTime);
}
