/*
 * Defines an application exception that passes only a message to its base.
 */
using System;

namespace OBTEDOR.SyvaLio
{
    public class VRException : Exception
    {
        public VRException(String msg)
            : base(msg)
        {

        }
    }
}
