/*
 * Batch persistence for R05 records: each write method takes an array, while the apuração-id
 * methods remove or return all R05 rows of one apuração.
 */
using System.Collections.Generic;

namespace GaldeZa.DI.DECRED.Infra
{
    public interface IDecredRegistroR05Servico
    {
        void IncluirEmLote(Dominio.DecredRegistroR05[] registrosDecredR05);
        
        void Atualizar(Dominio.DecredRegistroR05[] registrosDecredR05);

        void Remover(Dominio.DecredRegistroR05[] registrosDecredR05);

        void AtualizarOuIncluir(Dominio.DecredRegistroR05[] registrosDecredR05);

        void RemoverPorDecredApuracaoId(int idApuracaoDecred);

        List<Dominio.DecredRegistroR05> ObterPorDecredApuracaoId(int idApuracaoDecred);
    }
}
