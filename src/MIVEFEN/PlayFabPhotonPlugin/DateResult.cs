/*
 * Delegate that takes no arguments and returns a DateTime, unlike the callback delegates that
 * return nothing.
 */
using System;

namespace MIVEFEN.PlayFabPhotonPlugin
{
    public delegate DateTime DateResult();
}
