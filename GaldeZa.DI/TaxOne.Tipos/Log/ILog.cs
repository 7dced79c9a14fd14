/*
 * Logging contract with five levels, from Debug to Fatal. Each level takes a message with an
 * optional exception, and every level except Fatal also takes a composite format string with
 * arguments.
 */
using System;

namespace TaxOne.Tipos.Log
{
    public interface ILog
    {
        void Debug(object mensagem, Exception erro = null);
        void DebugFormat(string formato, params object[] args);
        void Info(object mensagem, Exception erro = null);
        void InfoFormat(string formato, params object[] args);
        void Warn(object mensagem, Exception erro = null);
        void WarnFormat(string formato, params object[] args);
        void Error(object mensagem, Exception erro = null);
        void ErrorFormat(string formato, params object[] args);
        void Fatal(object mensagem, Exception erro = null);
    }
}
