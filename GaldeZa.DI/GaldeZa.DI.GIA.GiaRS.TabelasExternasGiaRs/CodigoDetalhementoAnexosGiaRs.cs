using Obberel.DI;

namespace GaldeZa.DI.GIA.GiaRS.TabelasExternasGiaRs
{
    /// <summary>Tabela antiga dos códigos de detalhamento dos anexos da GIA-RS, que a atualização do banco (até a 3.71.5) remove.</summary>
    public class CodigoDetalhementoAnexosGiaRs : TableAdapter
    {
        public struct Definition
        {
            public static readonly string TableName = "CodigoDetalhementoAnexosGiaRs";
        }

        public CodigoDetalhementoAnexosGiaRs() : base(Definition.TableName) { }
    }
}
