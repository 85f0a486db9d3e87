/*
 * Plain data holder with three settable string identifiers and an array of order strings; it has
 * no behavior of its own.
 */
namespace Belnevan.CommonService
{

    public class ExpressCriteria
    {
        public ExpressCriteria()
        {
        }

        public string CkId
        {
            get;
            set;
        }

        public string WavId
        {
            get;
            set;
        }

        public string PickId
        {
            get;
            set;
        }

        public string[] Orders
        {
            get;
            set;
        }
    }
}
