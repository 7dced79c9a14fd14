/*
 * Serves as the base for the record classes. It holds one FileHelpers engine typed to the record
 * class, appends single records to a file, reads a whole file back, and builds the output file
 * name from the entity, period and register.
 */
using FileHelpers;
using System;
using System.IO;
using GaldeZa.DI.Entidades;


namespace GaldeZa.DI.IN86.Arquivo.Individual.Registros
{
    public abstract class ArquivoIN86<T>: IArquivoIN86 where T: class
    {
        protected const string _chrDelimitadorColuna = "";

        /// <summary>
        /// Built once per record instance. FieldHidden stops FileHelpers from treating it as a
        /// column.
        /// </summary>
        [FieldHidden]
        private readonly FileHelperEngine<T> _engine;

        public ArquivoIN86()
        {
            _engine = new FileHelperEngine<T>();
        }

        public abstract void Escrever(string nomeArquivo);

        protected void EscreverLinha(string file, T record)
        {
            _engine.AppendToFile(file, record);
        }

        public object[] ObterDadosArquivo(string nomeArquivo)
        {
            var listaDados = _engine.ReadFile(nomeArquivo);

            return listaDados;
        }

        public string ObterNomeArquivo(Entidade entidade, string registro, DateTime dataInicial, DateTime dataFinal, string caminho)
        {
            // Produces Sigla_start_end_registro_B1, with both dates in ddMMyyyy. Path.Combine
            // places it under caminho with a .txt extension.
            var nomeArquivo = $"{entidade.Sigla}_{dataInicial:ddMMyyyy}_{dataFinal:ddMMyyyy}_{registro}_B1";

            return Path.Combine(caminho, nomeArquivo + ".txt");
        }
    }
}
