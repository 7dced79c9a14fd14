/*
 * Holds import-progress state in StatusProgressoImportacao and wraps a DIMPEscrituracao. The
 * constructor runs PreencherLinhas on it once, so that step has already happened before the
 * instance is used.
 */
using System;
using GaldeZa.DI.DIMP.Dominio;

namespace GaldeZa.DI.DIMP.Infra
{
    public class StatusProgressoImportacao
    {
        public int Indice { get; set; }
        public string Mensagem { get; set; }
        public Int32 Total { get; set; }
        /// <summary>
        /// Nullable, so it can hold a third state besides true and false.
        /// </summary>
        public bool? FinalizadoComErro { get; set; }
        public string ParceiroCorrente { get; set; }
        public Exception Excecao { get; set; }
    }

    public class DIMPCargaDeDados : IDIMPCargaDeDados
    {
        public DIMPEscrituracao DIMPEscrituracao { get; set; }
        
        public DIMPCargaDeDados(DIMPEscrituracao dimpEscrituracao)
        {
            DIMPEscrituracao = dimpEscrituracao;
            DIMPEscrituracao.PreencherLinhas();
        }
    }
}
