/*
 * Writes the "48" lines of the DIME file from the store's Registros48 list: one detail line per
 * entry, then one totalizer line when the list is not empty. The four field objects are registered
 * once in the constructor and reused for every line, so Append overwrites each value before every
 * AppendLine call.
 */
using System.Linq;
using FileHelpers;
using GaldeZa.DI.DIME.Settings.Dominio;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIME.Settings
{
    public class Registro48 : RegistroDime, IRegistroMovimentoDime
    {
        private readonly IDimeStore _dimeStore;

        private readonly Alpha _quadro = new Alpha("quadro", 2, false, true, null);
        private readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("codigo Municipio", 5, true);
        private readonly NumericoGiaSp _valorReceita = new NumericoGiaSp("Valor Receita", 17, false, true, 2);
        private readonly NumericoCodigoIdentificacao _codigoTipoAtividade = new NumericoCodigoIdentificacao("Tipo Atividade", 3, true);

        public Registro48(IDimeStore dimeStore) : base("48")
        {
            _dimeStore = dimeStore;

            AddFields();
        }

        private void AddFields()
        {
            AddField(_quadro);
            AddField(_codigoMunicipio);
            AddField(_valorReceita);
            AddField(_codigoTipoAtividade);
        }

        /// <summary>
        /// Detail values come straight from each entry, with the municipality and activity codes
        /// passed through NoSimbols. An empty list writes nothing at all, not even the totalizer.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            foreach (var registro in _dimeStore.Registros48)
            {
                _quadro.Value = "48";
                _codigoMunicipio.Value = registro.CodigoMunicipio.NoSimbols();
                _valorReceita.Value = registro.Valor;
                _codigoTipoAtividade.Value = registro.CodigoTipoAtividade.NoSimbols();

                AppendLine(stringBuilder);
            }

            if (_dimeStore.Registros48.Any())
            {
                AppendTotalizador(stringBuilder, _dimeStore.Registros48);
            }
        }

        public void Append(IStringBuilder stringBuilder, System.Collections.Generic.List<Movimento> movimentos)
        {

        }

        /// <summary>
        /// The totalizer keeps quadro "48", fills the two code fields with the fixed strings
        /// "99999" and "999", and sums Valor over all entries; for entries of 100.00 and 50.50 it
        /// writes 150.50.
        /// </summary>
        private void AppendTotalizador(IStringBuilder stringBuilder, System.Collections.Generic.List<Registro48Dime> registros48)
        {
            _quadro.Value = "48";
            _codigoMunicipio.Value = "99999";
            _valorReceita.Value = registros48.Sum(c => c.Valor);
            _codigoTipoAtividade.Value = "999";

            AppendLine(stringBuilder);
        }
    }
}
