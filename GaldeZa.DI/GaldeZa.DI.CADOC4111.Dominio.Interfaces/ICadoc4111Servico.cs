/*
 * Lists and saves Cadoc4111 records for an entity, sets their accounting movements with or without
 * a given day, and imports an Excel file for a given date.
 */
using System;

namespace GaldeZa.DI.CADOC4111.Dominio.Interfaces
{
    public interface ICadoc4111Servico
    {
        Cadoc4111[] ObterPor(int entidadeId);

        void SalvarCadoc4111(Cadoc4111 cadoc4111);

        void DefinirMovimentacoesContabeis(Cadoc4111 cadoc4111);

        /// <summary>
        /// This overload adds a specific day; the other overload takes only the record.
        /// </summary>
        void DefinirMovimentacoesContabeis(Cadoc4111 cadoc4111, DateTime diaDaMovimentacao);

        /// <summary>
        /// Takes a path to the file, the record to fill and the date it applies to.
        /// </summary>
        void ImportarArquivoExcel(string diretorioArquivo, Cadoc4111 cadoc4111, DateTime dataDoNo);
    }
}
