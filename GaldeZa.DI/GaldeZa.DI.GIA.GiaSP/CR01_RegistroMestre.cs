/*
 * Builds the record of type 01 that heads a GIA-SP file and carries the child movement records
 * under it. The constructor registers the six fields, fills the fields that do not change per run,
 * and hands the movement records to the base as children. Append then stamps the generation date
 * and time and writes this record's line. Through the callback given to AppendLine, each child
 * then writes its own lines from the movements held by the parameters.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaSP
{
    public class CR01_RegistroMestre : RegistroGiaSp
    {
        private readonly IParametroGiaSP _parametroGiaSp;
        private readonly List<IRegistroMovimentoGia> _registroMovimentos;
        private readonly AlphaGiaSp _tipoDocTo = new AlphaGiaSp("TipoDocTo", 2);
        private readonly NumericoDataGiaSp _dataGeracao = new NumericoDataGiaSp("DataGeração");
        private readonly NumericoHoraGiaSp _horaGeracao = new NumericoHoraGiaSp("HoraGeração");
        private readonly AlphaGiaSp _versaoFrontEnd = new AlphaGiaSp("VersãoFrontEnd", 4);
        private readonly AlphaGiaSp _versaoLayoutPreformatado = new AlphaGiaSp("VersãoPref", 4);
        private readonly NumericoQuantidadeFilhoGiaSp _q05 = new NumericoQuantidadeFilhoGiaSp("Q05", "05");

        public CR01_RegistroMestre(IParametroGiaSP parametroGiaSp, List<IRegistroMovimentoGia> registroMovimentos) : base("01")
        {
            _parametroGiaSp = parametroGiaSp;
            _registroMovimentos = registroMovimentos;
            AddFields();
            SetCamposFixos();
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tipoDocTo.Value = "01";
            _versaoFrontEnd.Value = "0000";
            // The layout version depends on the year of the period start: a DataInicio in 2013 or
            // later gives 0210, and a start in 2012 gives 0209.
            if (_parametroGiaSp.DataInicio.Year >= 2013)
            {
                _versaoLayoutPreformatado.Value = "0210";
            }
            else
            {
                _versaoLayoutPreformatado.Value = "0209";
            }
        }

        private void AddFields()
        {
            AddField(_tipoDocTo);
            AddField(_dataGeracao);
            AddField(_horaGeracao);
            AddField(_versaoFrontEnd);
            AddField(_versaoLayoutPreformatado);
            AddField(_q05);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var movimentos = _parametroGiaSp.Movimentos;

            // Date and time are set here rather than in SetCamposFixos, so each call to Append
            // carries the moment the file is written.
            _dataGeracao.Value = System.DateTime.Now;
            _horaGeracao.Value = System.DateTime.Now;
            AppendLine(stringBuilder, stringBuilderChield => { _registroMovimentos.ForEach(c => c.Append(stringBuilderChield, movimentos)); });
        }
    }
}
