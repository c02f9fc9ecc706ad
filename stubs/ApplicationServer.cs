// Stand-in for the application server library, which can't be had here: it only opens the
// configured database on Start and closes it on Stop, so that the program can run.
using System.Data.Common;

namespace YZApplication.Server
{
    public class ApplicationServer
    {
        readonly string _type;
        readonly string _cnnStr;
        DbConnection _cnn;

        public ApplicationServer(string type, string cnnStr, bool serviceBroker)
        {
            _type = type;
            _cnnStr = cnnStr;
        }

        public void Start()
        {
            DbConnection cnn = DbProviderFactories.GetFactory(_type).CreateConnection();
            cnn.ConnectionString = _cnnStr;
            cnn.Open();
            _cnn = cnn;
        }

        public void Stop()
        {
            if (_cnn != null) {
                _cnn.Close();
                _cnn = null;
            }
        }
    }
}
