using System.Collections.Generic;

namespace GaldeZa.Dominio.ECFs
{
    /// <summary>
    /// Equipamento emissor de cupom fiscal (ECF, SAT, NFC-e) de uma entidade: número de série, modelo dos documentos que emite,
    /// conta contábil e como os descontos e acréscimos do cupom se distribuem pelos itens.
    /// </summary>
    public class Ecf
    {
        public int ID { get; set; }
        public int Entidade { get; set; }
        public string NSerie { get; set; }
        public string ModeloDocumentos { get; set; }
        public string UF { get; set; }
        public string ContaContabil { get; set; }
        public bool? DistribuirDesconto { get; set; }
        public bool? DistribuirAcrescimo { get; set; }
        public bool? ItemPorCatalogoDoParceiro { get; set; }
    }

    public interface IServicoDeEcf
    {
        /// <summary>Os equipamentos da entidade com o número de série e o modelo de um XML importado (nenhum se não está cadastrado).</summary>
        List<Ecf> ObterPorXml(int entidadeId, string numeroDeSerie, int modelo);
    }

    public interface ITodasAsEcf
    {
        void Salvar(ref Ecf ecf);
    }
}
