/*
 * Writes one 0600 line per cost center in the store's CentroCustos, reusing the same three field
 * objects and overwriting their values before each line.
 */
using Obberel.DI;
using System.Data.SqlClient;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using TaxOne.Tipos;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    public class Registro0600 : Registro
    {
        /// <summary>
        /// Read only when Append runs, so cost centers are taken as they are at that moment.
        /// </summary>
        private readonly IContribStore _storeContrib;

        private readonly NumericoData _dataAlteracao = new NumericoData("DT_ALT", true);
        private readonly Alpha _codigo = new Alpha("COD_CCUS", 60, false, true);
        private readonly Alpha _nome = new Alpha("CCUS", 60, false, true);

        public Registro0600(IContribStore storeContrib) : base("0600")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataAlteracao);
            AddField(_codigo);
            AddField(_nome);
        }

        /// <summary>
        /// The key arguments are ignored, and an empty CentroCustos collection writes nothing.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (CentroCusto centro in _storeContrib.CentroCustos)
            {
                _dataAlteracao.Value = centro.DataAlteracao;
                _codigo.Value = centro.Codigo;
                // The name goes through NoAccents before output, while the code is written as
                // stored.
                _nome.Value = centro.Nome.NoAccents();

                AppendLine(stringBuilder);
            }
        }
    }
}
