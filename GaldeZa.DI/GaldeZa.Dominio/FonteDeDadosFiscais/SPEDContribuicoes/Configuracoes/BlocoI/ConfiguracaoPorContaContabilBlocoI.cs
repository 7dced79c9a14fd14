using System.Collections.Generic;
using GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Enumeradores.BlocoI;

namespace GaldeZa.Dominio.FonteDeDadosFiscais.SPEDContribuicoes.Configuracoes.BlocoI
{
    /// <summary>
    /// Configuração de uma conta contábil para o bloco I: o CST e as alíquotas do I100, o campo do I100 que os
    /// lançamentos da conta detalham (I200) e o código do complemento (I300), e que base a dedução reduz.
    /// </summary>
    public class ConfiguracaoPorContaContabilBlocoI
    {
        public int Id { get; set; }
        public int EntidadeId { get; set; }
        public string ContaContabil { get; set; }
        public string CstPisCofins { get; set; }
        public decimal AliqPis { get; set; }
        public decimal AliqCofins { get; set; }
        public NumeroCampoEnum NumeroCampo { get; set; }
        public string CodigoComplemento { get; set; }
        public CompoeReducaoEnum CompoeReducaoBase { get; set; }
    }

    /// <summary>As configurações de contas contábeis do bloco I de um estabelecimento.</summary>
    public interface ITodasAsConfiguracoesContaContabilBlocoI
    {
        List<ConfiguracaoPorContaContabilBlocoI> ObterTodasPor(int entidadeId);
    }
}
