/*
 * R04 records have no plain update, only AtualizarOuIncluir. The contract also offers batch
 * insert, remove, and delete and lookup scoped to one apuração.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR04Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR04[] registrosDecredR04);

        void AtualizarOuIncluir(Dominio.DecredRegistroR04[] registrosDecredR04);

        void Remover(Dominio.DecredRegistroR04[] registrosDecredR04);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        List<Dominio.DecredRegistroR04> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
