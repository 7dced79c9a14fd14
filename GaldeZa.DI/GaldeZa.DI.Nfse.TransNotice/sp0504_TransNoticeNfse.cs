/*
 * Registers the procedure TransNoticeNfse, which TransNoticeUpdate calls, and loads it from the
 * script file sp0504_TransNoticeNfse.
 */
using Obberel.DI;

namespace GaldeZa.DI.Nfse.TransNotice
{
    public class sp0504_TransNoticeNfse : StoredProcedure
    {
        public sp0504_TransNoticeNfse() : base("TransNoticeNfse", new[] { "sp0504_TransNoticeNfse" }) {}
    }
}
