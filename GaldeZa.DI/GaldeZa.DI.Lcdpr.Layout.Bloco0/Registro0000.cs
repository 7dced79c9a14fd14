/*
 * Writes the single 0000 header line from the store's LcdprRegistro0000 data. The constructor
 * registers nine fields and fixes the first one to the literal "LCDPR". Append then copies the
 * store values into the fields, increments the store's shared record counter, writes the line, and
 * finally lets any child records append their own lines after it. The counter it increments is the
 * one Registro9999 later writes out.
 */
using System.Linq;
using GaldeZa.DI.Lcdpr.Layout.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Lcdpr.Layout.Bloco0
{
    public class Registro0000 : RegistroLcdpr
    {
        private readonly ILcdprStore _LcdprStore;
        /// <summary>
        /// Width 5 matches the five-character constant assigned to this field in the constructor.
        /// </summary>
        private readonly Alpha _Nome_ESC = new Alpha("Nome_ESC", 5, false, false);
        private readonly NumericoZeroEsquerdaLcpr _CodigoVersao = new NumericoZeroEsquerdaLcpr("CodigoVersao", 4, true, true);
        private readonly Alpha _CpfDeclarante = new Alpha("CpfDeclarante", 11, false, false);
        private readonly Alpha _Nome = new Alpha("Nome",100, false, false);
        private readonly NumericoZeroEsquerdaLcpr _IndSitIniPer = new NumericoZeroEsquerdaLcpr("IndSitIniPer",1,true, true);
        private readonly NumericoZeroEsquerdaLcpr _SitEspecial = new NumericoZeroEsquerdaLcpr("SitEspecial",1, true, true);
        private readonly NumericoDataLcdpr _DataSituacaoEspecial = new NumericoDataLcdpr("DataSituacaoEspecial",true);
        private readonly NumericoDataLcdpr _DataInicio = new NumericoDataLcdpr("DataInicio",true);
        private readonly NumericoDataLcdpr _DataFinal = new NumericoDataLcdpr("DataFinal",true);

        public Registro0000(ILcdprStore lcdprStore)
        : base("0000")
        {
            _LcdprStore = lcdprStore;
            NotIncludeLineDelimiter = true;
            AddFields();
            _Nome_ESC.Value ="LCDPR";

        }

        /// <summary>
        /// Fields are added one by one in a fixed sequence, so adding or moving one here changes
        /// the field list the base record works with.
        /// </summary>
        private void AddFields()
        {
            AddField(_Nome_ESC);
            AddField(_CodigoVersao);
            AddField(_CpfDeclarante);
            AddField(_Nome);
            AddField(_IndSitIniPer);
            AddField(_SitEspecial);
            AddField(_DataSituacaoEspecial);
            AddField(_DataInicio);
            AddField(_DataFinal);
        }


        /// <summary>
        /// Fields are filled before AppendLine, so the line reflects the store as it is when Append
        /// runs. Child records run afterwards, so their lines follow this header.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            SetCamposFixos();
            AppendLine(stringBuilder);


            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }

        private void SetCamposFixos()
        {
            // Counts this header line in the store's running total. Registro9999 copies that total
            // into its QuantidadeRegistros field.
            _LcdprStore.QuantidadeRegistros++;
            _CodigoVersao.Value = _LcdprStore.LcdprRegistro0000.CodigoVersao;
            _CpfDeclarante.Value = _LcdprStore.LcdprRegistro0000.CpfDeclarante.SomenteNumeros();
            _Nome.Value = _LcdprStore.LcdprRegistro0000.Nome;
            _IndSitIniPer.Value = _LcdprStore.LcdprRegistro0000.IndSitIniPer;
            _SitEspecial.Value = _LcdprStore.LcdprRegistro0000.SitEspecial;
            _DataSituacaoEspecial.Value = _LcdprStore.LcdprRegistro0000.DataSituacaoEspecial;
            _DataInicio.Value = _LcdprStore.LcdprRegistro0000.DataInicio;
            _DataFinal.Value = _LcdprStore.LcdprRegistro0000.DataFinal;
        }


    }
}
