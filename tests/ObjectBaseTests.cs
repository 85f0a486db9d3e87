/*
 * Checks that BLLHelper copies DataTable rows onto Sku objects by column name. Each row becomes
 * one object in row order, and an empty table gives an empty list. A column that is absent,
 * DBNull, or holds a type the property can't take leaves that property at its default.
 */
using System;
using System.Data;
using Belnevan.ObjectBase;
using Xunit;

namespace Tests
{
    public class ObjectBaseTests
    {
        public class Sku
        {
            public string Code { get; set; }
            public int Qty { get; set; }
            public decimal Price { get; set; }
        }

        static DataTable SkuTable()
        {
            DataTable t = new DataTable();
            t.Columns.Add("Code", typeof(string));
            t.Columns.Add("Qty", typeof(int));
            // Other matches no Sku property, and it must not disturb the mapping. Price is left
            // out so each test can decide whether that column exists.
            t.Columns.Add("Other", typeof(string));
            return t;
        }

        [Fact]
        public void ConvertToEntityList_MapsEachRowInOrder()
        {
            DataTable t = SkuTable();
            t.Rows.Add("A1", 3, "x");
            t.Rows.Add("B2", 5, "y");

            var list = BLLHelper.ConvertToEntityList<Sku>(t);

            Assert.Equal(new[] { "A1", "B2" }, list.ConvertAll(s => s.Code).ToArray());
            Assert.Equal(new[] { 3, 5 }, list.ConvertAll(s => s.Qty).ToArray());
            Assert.Empty(BLLHelper.ConvertToEntityList<Sku>(SkuTable()));
        }

        [Fact]
        public void ConvertToEntity_MissingNullOrMistypedColumnKeepsDefault()
        {
            DataTable t = SkuTable();
            t.Columns.Add("Price", typeof(string));
            // Code is DBNull and Price holds a string, so of the three properties only Qty should
            // be set.
            t.Rows.Add(DBNull.Value, 7, "x", "not a decimal");

            Sku sku = BLLHelper.ConvertToEntity<Sku>(t.Rows[0]);

            Assert.Null(sku.Code);
            Assert.Equal(7, sku.Qty);
            Assert.Equal(0m, sku.Price);

            DataTable noPrice = SkuTable();
            noPrice.Rows.Add("C3", 1, "z");
            Assert.Equal(0m, BLLHelper.ConvertToEntity<Sku>(noPrice.Rows[0]).Price);
        }
    }
}
