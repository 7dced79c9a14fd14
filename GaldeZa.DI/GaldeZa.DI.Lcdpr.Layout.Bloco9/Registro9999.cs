/*
 * Writes the 9999 closing line with the accountant's details, taken from the first
 * lcdprRegistro9999 entry, and the store's QuantidadeRegistros total. The total written is
 * whatever the other records have added to the shared counter before this Append runs. This block
 * must therefore be appended after all the others for the count to include their lines.
 */
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco9
{
    public class Registro9999 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        private readonly Alpha _NomeContador = new Alpha("NomeContador",100, false, false);
        private readonly Alpha _CPFCNPJContador = new Alpha("CPFCNPJContador",14, false, false);
        private readonly Alpha _CRCContador = new Alpha("CRCContador", 20, false, false);
        private readonly Alpha _EmailContador = new Alpha("EmailContador",115, false, false);
        private readonly NumericoZeroEsquerdaLcpr _TelefoneContador = new NumericoZeroEsquerdaLcpr("TelefoneContador",15, false, true);
        /// <summary>
        /// Width 30 holds the accumulated line count read from the store.
        /// </summary>
        private readonly NumericoLcdpr _QuantidadeRegistros = new NumericoLcdpr("QuantidadeRegistros", 30, true, true);

        public Registro9999(ILcdprStore LcdprStore)
        : base("9999")
        {
            _LcdprStore = LcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_NomeContador);
            AddField(_CPFCNPJContador);
            AddField(_CRCContador);
            AddField(_EmailContador);
            AddField(_TelefoneContador);
            AddField(_QuantidadeRegistros);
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
            // Requires at least one entry in lcdprRegistro9999. Only the first entry is read.
            var Registro9999 = _LcdprStore.LcdprRegistro0000.lcdprRegistro9999.FirstOrDefault();

            _NomeContador.Value = Registro9999.NomeContador;
            // Uses the same normalization as Registro0045: a 14-character NoSimbols result is
            // kept, and anything else falls back to SomenteNumeros of the raw value.
            _CPFCNPJContador.Value = ObterCpfCnpjParaArquivo(Registro9999.CPFCNPJContador);
            _CRCContador.Value = Registro9999.CRCContador;
            _EmailContador.Value = Registro9999.EmailContador;
            _TelefoneContador.Value = Registro9999.TelefoneContador;
            _NomeContador.Value = Registro9999.NomeContador;
            // This method does not increment the counter itself, so the value is the count reached
            // before this call. For example, if earlier records incremented it 12 times, 12 is
            // written.
            _QuantidadeRegistros.Value = _LcdprStore.QuantidadeRegistros;
        }

        private string ObterCpfCnpjParaArquivo(string cpfCnpj)
        {
            string cpfCnpjApenasNumerosComZerosNaoSignificativos = cpfCnpj?.NoSimbols() ?? string.Empty;

            if (cpfCnpjApenasNumerosComZerosNaoSignificativos.Length == 14)
                return cpfCnpjApenasNumerosComZerosNaoSignificativos;
            else
                return (cpfCnpj ?? string.Empty).SomenteNumeros();
        }
    }
}
