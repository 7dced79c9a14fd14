/*
 * Array-in persistence for R06 records, with insert, update, remove and upsert, plus delete and
 * fetch scoped to one apuração id.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR06Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR06[] registrosDecredR06);

        void Atualizar(Dominio.DecredRegistroR06[] registrosDecredR06);

        void Remover(Dominio.DecredRegistroR06[] registrosDecredR06);

        void AtualizarOuIncluir(Dominio.DecredRegistroR06[] registrosDecredR06);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        List<Dominio.DecredRegistroR06> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
