using System.Collections.Generic;

namespace GaldeZa.Dominio.Sbo.Documentos
{
    /// <summary>
    /// As tabelas de um documento de marketing do SAP Business One pelo tipo de objeto (ObjType): o cabeçalho (OINV),
    /// as linhas (INV1), os impostos das linhas (INV4) e as extensões fiscais (INV12).
    /// </summary>
    public static class TabelasDoDocumentoDoSap
    {
        private static readonly Dictionary<int, string> Prefixos = new Dictionary<int, string>
        {
            { 13, "INV" }, { 14, "RIN" }, { 15, "DLN" }, { 16, "RDN" }, { 17, "RDR" }, { 18, "PCH" }, { 19, "RPC" },
            { 20, "PDN" }, { 21, "RPD" }, { 22, "POR" }, { 23, "QUT" }, { 59, "IGN" }, { 60, "IGE" }, { 67, "WTR" },
            { 203, "DPI" }, { 204, "DPO" }, { 1470000113, "PRQ" }
        };

        public static string Cabecalho(int objType) => "O" + Prefixo(objType);

        public static string Linhas(int objType) => Prefixo(objType) + "1";

        public static string Impostos(int objType) => Prefixo(objType) + "4";

        public static string Extensoes(int objType) => Prefixo(objType) + "12";

        private static string Prefixo(int objType)
        {
            if (!Prefixos.TryGetValue(objType, out var prefixo))
                throw new KeyNotFoundException($"O tipo de objeto {objType} não é um documento do SAP Business One.");
            return prefixo;
        }
    }
}
