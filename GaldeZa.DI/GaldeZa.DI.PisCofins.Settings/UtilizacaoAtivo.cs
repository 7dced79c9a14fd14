/*
 * Lookup domain for how an asset is used, keyed by UtilizacaoAtivoEnum under the UtilizacaoAtivo
 * table name. Its five entries are None, production of goods for sale, provision of services,
 * leasing to third parties, and other uses.
 */
using Obberel.DI;

using System.Collections.Generic;

namespace GaldeZa.DI.PisCofins.Settings
{
    public class UtilizacaoAtivo : TableAdapterDomain<UtilizacaoAtivoEnum>
    {
        /// <summary>
        /// Subscribing here makes each instance provide the fixed list when the base raises
        /// OnBeforeLoadValues.
        /// </summary>
        public UtilizacaoAtivo() : base(Definition.TableName)
        {
            base.OnBeforeLoadValues += UtilizacaoAtivo_OnBeforeLoadValues;
        }

        #region Obberel.DI
        public struct Definition
        {
            public static readonly string TableName = "UtilizacaoAtivo";
        }
        #endregion

        #region Campos de textos
        public const string None = "Não Definido";
        public const string Venda = "Produção de Bens Destinados a Venda";
        public const string Servico = "Prestação de Serviços";
        public const string Terceiros = "Locação a Terceiros";
        public const string Outros = "Outros";
        #endregion

        #region Obberel.DI
        /// <summary>
        /// Builds a new five-entry list on each raise, with None first, matching each enum member
        /// to the constant of the same name.
        /// </summary>
        private void UtilizacaoAtivo_OnBeforeLoadValues(object Sender, TableAdapterEventArgs e)
        {
            base.InicialValues = new List<TableAdapter>()
            {
                new UtilizacaoAtivo() { ID = UtilizacaoAtivoEnum.None, Description = None},
                new UtilizacaoAtivo() { ID = UtilizacaoAtivoEnum.Venda, Description = Venda},
                new UtilizacaoAtivo() { ID = UtilizacaoAtivoEnum.Servico, Description = Servico},
                new UtilizacaoAtivo() { ID = UtilizacaoAtivoEnum.Terceiros, Description = Terceiros},
                new UtilizacaoAtivo() { ID = UtilizacaoAtivoEnum.Outros, Description = Outros}
            };
        }
        #endregion

    }
}
