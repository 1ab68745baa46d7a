/*
 * Base for self-validating data objects with error text and shallow MemberwiseClone copies.
 */
using System;

namespace Cardio.Model
{
    public abstract class AData : ICloneable
    {
        protected const string BlackDot = "•";

        public abstract bool Verify();
        public abstract string GetErrorString();

        public object Clone() => MemberwiseClone();
    }
}
