using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using GaldeZa.DI.StatusProgresso;

namespace GaldeZa.DI.SpedFiscal.Utils
{
    /// <summary>
    /// Calss responsavel por enviar o progresso correto a cada momento
    /// definindo as legendas do pop-up e também na tela de progresso
    /// </summary>
    public class ProgressoUtils
    {
        /// <summary>
        /// Replaced by IniciarStatusProgresso and changed in place by ReportarProgresso. The same
        /// instance is passed to every ReportProgress call, so a handler that keeps it will see
        /// later changes.
        /// </summary>
        private StatusProgressoBase _statusProgressoBase = new StatusProgressoBase();
        /// <summary>
        /// ConcurrentQueue lets messages be queued and taken from different threads without a lock.
        /// </summary>
        private ConcurrentQueue<string> _mensagensFila = new ConcurrentQueue<string>();
        
        /// <summary>
        /// Propriedade que guarda o worker da tela de geração de arquivo magnetico
        /// </summary>
        public BackgroundWorker GerarArquivoMagnetico { get; set; }

        /// <summary>
        /// Método que envia os parametros iniciais do progresso do backgroundWorker
        /// </summary>
        /// <param name="legendaCorrente">Legenda do corrente do progresso da tela statusProgresso</param>
        /// <param name="mensagemProgresso">Mensagem do progresso do progresso da tela statusProgresso</param>
        /// <param name="totalProgresso">Total do progresso do progresso da tela statusProgresso</param>
        public void IniciarStatusProgresso(string legendaCorrente, string mensagemProgresso, int totalProgresso = 0)
        {
            _statusProgressoBase = new StatusProgressoBase
            {
                LegendaCorrente = legendaCorrente,
                MensagemProgresso = mensagemProgresso,
                TotalProgresso = totalProgresso
            };
        }

        /// <summary>
        /// Metodo que reporta o progresso do worker,
        /// realiza validações de progresso do backgroundWorker
        /// e irá definir o status do progresso do backgroundWorker
        /// </summary>
        public void ReportarProgresso(string legendaCorrente, string mensagemProgreso, int progressoAtual = 0, int progressoTotal = 0)
        {
            // With no worker set, progress is dropped and nothing is queued.
            if (GerarArquivoMagnetico == null)
            {
                return;
            }
            
            // Cancellation surfaces as an exception, so it unwinds the generation from any depth
            // of calls.
            if (GerarArquivoMagnetico.CancellationPending)
            {
                throw new OperationCanceledException("Operacao cancelada");
            }
                
            _statusProgressoBase.LegendaCorrente = legendaCorrente;
            _statusProgressoBase.MensagemProgresso = mensagemProgreso;
            // A total of zero keeps the total set earlier.
            _statusProgressoBase.TotalProgresso = progressoTotal != 0 
                ? progressoTotal 
                : _statusProgressoBase.TotalProgresso;
            
            _mensagensFila.Enqueue(mensagemProgreso);
                
            // BackgroundWorker throws InvalidOperationException here unless WorkerReportsProgress
            // is true.
            GerarArquivoMagnetico.ReportProgress(progressoAtual, _statusProgressoBase);
        }
        
        /// <summary>
        /// Método que organiza a fila da mensagem de progresso
        /// </summary>
        public string OrganizarMensagem()
        {
            // Returns messages in the order they were queued, one per call, and returns null once
            // the queue is empty.
            return _mensagensFila.TryDequeue(out var mensagem) 
                ? mensagem 
                : null;
        }
    }
}
