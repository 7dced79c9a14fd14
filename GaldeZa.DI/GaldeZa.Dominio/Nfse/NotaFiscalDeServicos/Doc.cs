namespace GaldeZa.Dominio.Nfse.NotaFiscalDeServicos
{
    /// <summary>
    /// Nota fiscal de serviço eletrônica emitida para um documento do SAP Business One (tabela Doc da NFS-e):
    /// a entidade, o documento (DocType, DocEntry) e a natureza da operação da nota.
    /// </summary>
    public class Doc
    {
        public int EntityId { get; set; }
        public int DocType { get; set; }
        public int DocEntry { get; set; }
        public int TypeOperation { get; set; }
        /// <summary>Município IBGE onde o serviço foi prestado, quando a natureza da operação é tributação fora do município.</summary>
        public int IbgeCodeOperation { get; set; }
    }

    public interface ITodosOsDoc
    {
        /// <summary>A nota de serviço do documento da entidade; nulo se o documento não tem nota.</summary>
        Doc ObterPor(int entidadeId, int docEntry, int objType);
    }
}
