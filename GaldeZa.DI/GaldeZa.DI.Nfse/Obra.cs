/*
 * Holds an int DocEntryOrigem, a bool ObraNoExterior and eleven string values as auto-properties
 * with no logic, so strings stay null, the int 0 and the bool false until set.
 */
namespace GaldeZa.DI.Nfse
{
    public class Obra
    {
        public int DocEntryOrigem { get; set; }
        public bool ObraNoExterior { get; set; }
        public string inscImobFisc { get; set; }
        public string cObra { get; set; }
        public string cCIB { get; set; }
        public string cEndPost { get; set; }
        public string xCidade { get; set; }
        public string xEstProvReg { get; set; }
        public string xLgr { get; set; }
        public string nro { get; set; }
        public string xCpl { get; set; }
        public string xBairro { get; set; }
        public string CEP { get; set; }
    }
}
