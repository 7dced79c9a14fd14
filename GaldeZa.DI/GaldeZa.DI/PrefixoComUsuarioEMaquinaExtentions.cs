using System;

namespace GaldeZa.DI
{
    public static class PrefixoComUsuarioEMaquinaExtentions
    {
        /// <summary>
        /// Valor da coluna Computador das tabelas de trabalho: usuário, máquina e estabelecimento
        /// ("usuario-MAQUINA-1"), para que duas gerações ao mesmo tempo não se misturem.
        /// </summary>
        public static string PrefixoComUsuarioEMaquina(this int estabelecimento) => $"{Environment.UserName}-{Environment.MachineName}-{estabelecimento}";
    }
}
