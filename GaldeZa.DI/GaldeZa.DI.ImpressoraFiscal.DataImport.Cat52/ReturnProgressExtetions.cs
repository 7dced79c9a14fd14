using System;
using System.ComponentModel;

namespace GaldeZa.DI.ImpressoraFiscal.DataImport.Cat52
{
    public static class ReturnProgressExtetions
    {
        public static void StepProgress(this BackgroundWorker worker, int percentage, int totalPercentage, string message, params object[] paramValues)
        {
            // A null worker makes reporting a no-op, so the import can run without a
            // BackgroundWorker.
            if (worker == null)
                return;

            // userState is a (totalPercentage, formatted message) tuple, which
            // GetUserStatOrDefault reads back.
            worker.ReportProgress(percentage, new Tuple<int, string>(totalPercentage, string.Format(message, paramValues)));
        }

        /// <summary>
        /// Retorna uma tupla contendo o total de percentagem e o texto de progresso
        /// </summary>
        public static Tuple<int, string> GetUserStatOrDefault(this object userState, int defultMaximum = 100)
        {
            // A null or other userState yields the given maximum and a fixed message.
            return userState as Tuple<int, string> ?? new Tuple<int, string>(defultMaximum, "Não foi possível determinar o progresso");
        }


        /// <summary>
        /// Verifica se o processo em andamento foi cancelado pelo usuário
        /// </summary>
        public static void ThowIfTherIsCancelationPeding(this BackgroundWorker worker)
        {

            if (worker == null) return;

            // Cancellation surfaces as a plain Exception, so any catch of Exception also catches
            // it.
            if (worker.CancellationPending)
                throw new Exception("Processo foi cancelado pelo usuário !");
        }

    }

}
