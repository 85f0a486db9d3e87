/*
 * Empty serializable base type; its data-contract setting preserves object references during
 * serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevan.ObjectBase
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class _EntityBase
    {
        public _EntityBase()
        {
        }
    }
}
