/*
 * Base for signal types, carrying any exception a dispatch stage threw.
 */
using System;

namespace Mobile.Signaling.Base
{
    public class BaseSignal
    {
        public Exception Exception { get; set; }
    }
}
