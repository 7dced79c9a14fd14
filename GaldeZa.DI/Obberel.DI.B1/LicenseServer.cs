using System.Collections.Generic;

namespace Obberel.DI.B1
{
    /// <summary>O servidor de licenças do SAP Business One (SLIC do SBO-COMMON), que a DI API antes da 9.2 PL05 pede ao conectar.</summary>
    public class LicenseServer : TableAdapter
    {
        private readonly TableAdapterField m_LSRV = new TableAdapterField("LSRV", "Servidor de licenças", 100);

        public LicenseServer() : base("SLIC", false)
        {
            DBName = "SBO-COMMON";
        }

        public string LSRV => m_LSRV.GetString();

        public List<LicenseServer> GetAll() => FillCollection<LicenseServer>(new TableQuery(this, false));
    }
}
