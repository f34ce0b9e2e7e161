/*
 * Signals that a batch number could not be obtained in the scanning client.
 */
using System;

namespace EvnoTra
{
    public class EvnoTraException : Exception
    {
        public EvnoTraException(string message) : base(message) { }
    }
}
