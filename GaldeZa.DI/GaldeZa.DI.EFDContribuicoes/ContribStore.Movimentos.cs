using System.Linq;

namespace GaldeZa.DI.EFDContribuicoes
{
    public partial class ContribStore
    {
        /// <summary>
        /// Os movimentos que AtualizaMovimento gerou (sp_GetMovimentoEscrituracao, tabela MovFiscal) para os
        /// estabelecimentos, o usuário e a máquina, no período da escrituração.
        /// </summary>
        public IQueryable<MovimentoContrib> Movimentos
        {
            get
            {
                var computadores = (CodigoDosEstabelecimentos ?? new int[0]).Select(c => c.PrefixoComUsuarioEMaquina()).ToArray();
                return ObterTabela<MovimentoContrib>(ObterDataConnectionFromThread(), DBTaxOne.DBName(), "MovFiscal")
                    .Where(x => computadores.Contains(x.Computador) && x.Usuario == _usuarioDoSapConectado
                                && x.DocDate >= DataInicio && x.DocDate <= DataFinal);
            }
        }
    }
}
