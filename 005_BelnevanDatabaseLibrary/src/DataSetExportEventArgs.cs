/*
 * Carries an exported DataSet as event data; handlers read it from the public ExportedDataSet
 * field.
 */
using System;
using System.Data;

namespace Belnevan.DatabaseLibrary
{
    public class DataSetExportEventArgs : EventArgs
    {
        public DataSet ExportedDataSet;

        public DataSetExportEventArgs(DataSet exportedDataSet)
        {
            ExportedDataSet = exportedDataSet;
        }
    }
}
