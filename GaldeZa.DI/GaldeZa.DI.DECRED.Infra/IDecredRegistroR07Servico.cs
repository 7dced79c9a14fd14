/*
 * R07 records follow the same contract as R06, with the apuração-scoped delete declared before the
 * upsert; the order of declaration has no effect on callers.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR07Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR07[] registrosDecredR07);

        void Atualizar(Dominio.DecredRegistroR07[] decredRegistroR07s);

        void Remover(Dominio.DecredRegistroR07[] registrosDecredR07);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        void AtualizarOuIncluir(Dominio.DecredRegistroR07[] registrosDecredR07);

        List<Dominio.DecredRegistroR07> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
