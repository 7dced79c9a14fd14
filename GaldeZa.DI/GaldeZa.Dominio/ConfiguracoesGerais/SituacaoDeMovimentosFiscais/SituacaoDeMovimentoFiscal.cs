using System.Collections.Generic;

namespace GaldeZa.Dominio.ConfiguracoesGerais.SituacaoDeMovimentosFiscais
{
    /// <summary>Situação do documento fiscal (COD_SIT: "00" regular, "02" cancelado, ...) com a sua descrição.</summary>
    public class SituacaoDeMovimentoFiscal
    {
        public string ID { get; set; }
        public string Descricao { get; set; }
    }

    public interface ITodasAsSituacoesDeMovimentosFiscais
    {
        List<SituacaoDeMovimentoFiscal> ObterTodas();
    }
}
