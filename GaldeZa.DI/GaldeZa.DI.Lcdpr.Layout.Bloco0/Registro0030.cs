/*
 * Writes the 0030 address-and-contact line from the first lcdprRegistro0030 entry in the store.
 * Nine fields are registered in the constructor. CEP and Telefone use the zero-padded numeric
 * type, with widths 8 and 15, and all the rest use Alpha. Append fills the fields, increments the
 * store's shared record counter, writes one line, and then lets any child records append theirs.
 */
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Registro0030 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        private readonly Alpha _Endereco = new Alpha("Endereco", 150, false, false);
        private readonly Alpha _Numero = new Alpha("Numero", 6, false, false);
        private readonly Alpha _Complemento = new Alpha("Complemento", 50, false, false);
        private readonly Alpha _Bairro = new Alpha("Bairro", 50, false, false);
        private readonly Alpha _UF = new Alpha("UF", 2, false, false);
        /// <summary>
        /// The municipality code uses the Alpha type with width 7, unlike CEP and Telefone below,
        /// which use the numeric type.
        /// </summary>
        private readonly Alpha _CodigoMunicipio = new Alpha("CodigoMunicipio",7, false, false);
        private readonly NumericoZeroEsquerdaLcpr _CEP = new NumericoZeroEsquerdaLcpr("CEP", 8, true, true);
        private readonly NumericoZeroEsquerdaLcpr _Telefone = new NumericoZeroEsquerdaLcpr("Telefone",15, true, true);
        private readonly Alpha _Email = new Alpha("Email",115, false, false);

        public Registro0030(ILcdprStore LcdprStore)
        : base("0030")
        {
            _LcdprStore = LcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }
        /// <summary>
        /// Fields are registered in this order, so moving a call here changes the field sequence
        /// the base record holds.
        /// </summary>
        private void AddFields()
        {
            AddField(_Endereco);
            AddField(_Numero);
            AddField(_Complemento);
            AddField(_Bairro);
            AddField(_UF);
            AddField(_CodigoMunicipio);
            AddField(_CEP);
            AddField(_Telefone);
            AddField(_Email);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetCamposFixos();
            AppendLine(stringBuilder);


            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }

        private void SetCamposFixos()
        {
            // Requires at least one entry in lcdprRegistro0030. Only the first entry is used, and
            // any extra entries are ignored.
            var Registro0030 = _LcdprStore.LcdprRegistro0000.lcdprRegistro0030.FirstOrDefault();
            // The counter is incremented once, matching the single line written by Append.
            _LcdprStore.QuantidadeRegistros++;
            _Endereco.Value = Registro0030.Endereco;
            _Numero.Value = Registro0030.Numero;
            _Complemento.Value = Registro0030.Complemento;
            _Bairro.Value = Registro0030.Bairro;
            _UF.Value = Registro0030.UF;
            _CodigoMunicipio.Value = Registro0030.CodigoMunicipio;
            _CEP.Value = Registro0030.CEP;
            _Telefone.Value = Registro0030.Telefone;
            _Email.Value = Registro0030.Email;
        }

    }
}
