/*
 * Holds one named, typed SQL parameter value with a length, serializable as a data contract so it
 * can be passed between services. Two parameters count as equal when their names match.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Belnevan.CommonService
{
    [Serializable, DataContract]
    public class FzDbParameter : IEquatable<FzDbParameter>
    {
		[DataMember]
        public string Name { get; set; }
		
		[DataMember]
        public SqlDbType DbType { get; set; }

		[DataMember]
        public int Length { get; set; }

		[DataMember]
        public object Value { get; set; }

        public FzDbParameter() { }

        public FzDbParameter(string name, SqlDbType dbType, int length, object value)
        {
            Name = name;
            DbType = dbType;
            Length = length;
            Value = value;
        }

        public bool Equals(FzDbParameter other)
        {
            // Names are compared case-sensitively; DbType, Length and Value play no part in
            // equality.
            return Name.Equals(other.Name);
        }

        public override string ToString()
        {
            // For example, name "@id" with SqlDbType.Int gives "@id[Int]".
            return string.Format("{0}[{1}]", Name, DbType.ToString());
        }
    }
}
