namespace GaldeZa.DI.SpedFiscal.Utils
{
    /// <summary>
    /// Construtor usando Singleton para o ProgressoUtils
    /// </summary>
    public class ProgressoUtilsSingleton
    {
        /// <summary>
        /// Created once when the type initializes; all callers share it, including its worker and
        /// message queue.
        /// </summary>
        private static readonly ProgressoUtils instance = new ProgressoUtils();

        /// <summary>
        /// Instance of the ProgressoUtils
        /// </summary>
        public static ProgressoUtils Instance => instance;
    }
}
