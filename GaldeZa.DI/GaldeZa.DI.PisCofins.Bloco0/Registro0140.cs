/*
 * For each establishment in the store, writes one 0140 identification line followed by that
 * establishment's child records. The children run in a fixed order: 0145 when
 * ContribuicaoPrevidenciariaReceitaBruta is set, then 0150, 0190, 0200 with its item records 0205
 * and 0208, then 0400 and 0450. Each child is passed the current establishment.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Bloco1;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0140 : Registro
    {
        private readonly IContribStore _storeContrib;

        private readonly Alpha _codigo = new Alpha("COD_EST", 60);
        private readonly Alpha _nome = new Alpha("NOME", 100, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14);
        private readonly Alpha _uf = new Alpha("UF", 2, isMandatory: true);
        private readonly AlphaCodigoIndentificacao _ie = new AlphaCodigoIndentificacao("IE", false);
        private readonly Numerico _codigoMunicipio = new Numerico("COD_MUN", 7);
        private readonly AlphaCodigoIndentificacao _im = new AlphaCodigoIndentificacao("IM", false);
        private readonly Alpha _suframa = new Alpha("SUFRAMA", 9);

        /// <summary>
        /// Holds the children through IRegistroEstabelecimento so Append can hand each one the
        /// current establishment; the list order is the output order.
        /// </summary>
        private readonly List<IRegistroEstabelecimento> _registros = new List<IRegistroEstabelecimento>();

        public Registro0140(IContribStore storeContrib) : base("0140")
        {
            _storeContrib = storeContrib;

            AddFields();
            // Whether 0145 is included is decided once, when the record is built, from the store's
            // flag.
            if (storeContrib.ContribuicaoPrevidenciariaReceitaBruta)
            {
                _registros.Add(AddRecord<Registro0145>(new Registro0145(storeContrib)));
            }

            _registros.Add(AddRecord<Registro0150>(new Registro0150(storeContrib)));
            _registros.Add(AddRecord<Registro0190>(new Registro0190(storeContrib)));
            // The item records are handed to 0200 rather than added to this record's own child
            // list.
            var registroItem = new List<IRegistroItem>()
            {
                new Registro0205(storeContrib),
                new Registro0208()
            };

            _registros.Add(AddRecord<Registro0200>(new Registro0200(storeContrib, registroItem)));
            _registros.Add(AddRecord<Registro0400>(new Registro0400(storeContrib)));
            _registros.Add(AddRecord<Registro0450>(new Registro0450(storeContrib)));
        }

        private void AddFields()
        {
            this.AddField(_codigo);
            this.AddField(_nome);
            this.AddField(_cnpj);
            this.AddField(_uf);
            this.AddField(_ie);
            this.AddField(_codigoMunicipio);
            this.AddField(_im);
            this.AddField(_suframa);
        }

        public override void Append(IStringBuilder stringBuilder, params object[]chaveRegistroSuperior)
        {
            // No establishments means no 0140 lines and no child lines.
            foreach (var item in _storeContrib.Estabelecimentos)
            {
                SetEstabelecimento(item);

                // The establishment's own line is written before any of its child lines.
                AppendLine(stringBuilder);

                foreach (var registro in this._registros)
                {
                    registro.Append(stringBuilder, item);
                }
            }
        }

        /// <summary>
        /// Every field is reassigned for each establishment because the field objects are shared
        /// between iterations.
        /// </summary>
        private void SetEstabelecimento(Estabelecimento estabelecimento)
        {
            _codigo.Value = estabelecimento.Codigo;
            _nome.Value = estabelecimento.Nome;
            _cnpj.Value = estabelecimento.Cnpj;
            _uf.Value = estabelecimento.UF;
            _ie.Value = estabelecimento.IE;
            _im.Value = estabelecimento.IM;
            _suframa.Value = estabelecimento.Suframa;
            _codigoMunicipio.Value = estabelecimento.CodigoMunicipio;
        }
    }
}
