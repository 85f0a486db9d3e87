/*
 * Carries a registration name and a connection name as plain data so they can cross a
 * serialization boundary instead of an object instance. All four string properties are data
 * members; Ex1 and Ex2 are extra string members with no role in construction.
 */
using System;

namespace Belnevan.CommonService
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public class BLLInfo
    {
        /// <summary>
        /// The parameterless constructor leaves all four properties null.
        /// </summary>
        public BLLInfo()
        { }

        /// <summary>根据预设值创建一个新对象。</summary>
        /// <param name="tnId">业务层注册名。可能是Register中的名称，也可能是一个已知关系的“相关名”。</param>
        /// <param name="dbKey">业务层对应的数据库连接。</param>
        /// <returns></returns>
        public static BLLInfo Create(string tnId, string dbKey)
        {
            // Same as calling the two-argument constructor; Ex1 and Ex2 stay null.
            return new BLLInfo(tnId, dbKey);
        }

        /// <summary>根据预设值创建一个新对象。</summary>
        /// <param name="tnId">业务层注册名。可能是Register中的名称，也可能是一个已知关系的“相关名”。</param>
        /// <param name="dbKey">业务层对应的数据库连接。</param>
        public BLLInfo(string tnId, string dbKey)
        {
            this.TnId = tnId;
            this.DbKey = dbKey;
        }

        [System.Runtime.Serialization.DataMember]
        public string TnId { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string DbKey { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Ex1 { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Ex2 { get; set; }
    }
}
