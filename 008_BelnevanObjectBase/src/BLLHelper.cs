/*
 * Builds typed objects from DataTable data: ConvertToEntityList walks a table's rows and hands
 * each to ConvertToEntity, which fills public properties from columns with the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;

namespace Belnevan.ObjectBase
{
    public class BLLHelper
    {
        public static TE ConvertToEntity<TE>(DataRow row) where TE : class, new()
        {
            TE entity = new TE();

            PropertyInfo[] ps = typeof(TE).GetProperties();
            for (int i = 0; i < ps.Length; i++)
            {
                // A property with no matching column receives this plain object; any value its
                // type rejects, such as a DBNull cell, is absorbed by the empty catch and the
                // property keeps its default.
                object val = new object();
                if (row.Table.Columns.Contains(ps[i].Name))
                {
                    val = row[ps[i].Name];
                }
                try
                {
                    ps[i].SetValue(entity, val, null);
                }
                catch { }
            }
            return entity;
        }
        public static List<TEntity> ConvertToEntityList<TEntity>(DataTable tbl) where TEntity : class, new()
        {
            List<TEntity> list = new List<TEntity>();

            // Rows are converted in table order, so list index j matches row j.
            for (int j = 0; j < tbl.Rows.Count; j++)
            {
                DataRow row = tbl.Rows[j];
                TEntity model = BLLHelper.ConvertToEntity<TEntity>(row);

                if (model == null)
                    continue;

                list.Add(model);
            }
            return list;
        }
    }
}
