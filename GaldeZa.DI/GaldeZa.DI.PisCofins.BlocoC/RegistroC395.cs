/*
 * Writes the C395 lines of one establishment for credit movements of models "02", "2E", "2D" and
 * "59". The movements are grouped by model, participant, series, subseries, serial and launch
 * date, so each group gives one line with the summed ValorContabil. That line is followed by the
 * lines each child record writes for the group's movements. Callers enter through Append(builder,
 * estabelecimento), which stores the establishment first. When no movement matches, nothing is
 * written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.Dominio.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.PisCofins.BlocoC
{
    /// <summary>
    /// Registro C395: NOTAS FISCAIS DE VENDA A CONSUMIDOR
    /// </summary>
    public class RegistroC395 : Sped.Registro, IRegistroEstabelecimento
    {
        /// <summary>
        /// A static array, shared by every instance, that is passed to SomenteModelos.
        /// </summary>
        private static readonly string[] modelos = new[] { "02", "2E", "2D", "59" };

        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroMovimentoFilho> _registroMovimentos;
        private Estabelecimento _estabelecimento;
        /// <summary>
        /// "02" is the initial value. Each line overwrites it with the group's Model.
        /// </summary>
        private readonly Alpha _codigoModelo = new Alpha( "COD_MOD", 2, false, true, "02" );
        private readonly Alpha _codigoParticipante = new Alpha( "COD_PART", 60 );
        private readonly Alpha _serie = new Alpha( "SER", 3, false, true );
        private readonly Alpha _subSerie = new Alpha( "SUB_SER", 3 );
        /// <summary>
        /// This field receives the document's Serial.
        /// </summary>
        private readonly Numerico _numDocumento = new Numerico( "DT_DOC_FIN", 6, true, false, 0 );
        /// <summary>
        /// This field receives the group's DocLanc.
        /// </summary>
        private readonly NumericoData _dataDocumento = new NumericoData( "DT_DOC_INI" );
        private readonly Numerico _valorDocumento = new Numerico( "VL_TOT_ITEM", 19, true, false, 2 );

        public RegistroC395(IContribStore storeContrib, List<IRegistroMovimentoFilho> registroMovimentos) : base("C395")
        {
            _storeContrib = storeContrib;
            _registroMovimentos = registroMovimentos;
            AddRecords(registroMovimentos.ToList<IRegistro>());
            AddFields();
        }

        private void AddFields()
        {
            AddField( _codigoModelo );
            AddField( _codigoParticipante );
            AddField( _serie );
            AddField( _subSerie );
            AddField( _numDocumento );
            AddField( _dataDocumento );
            AddField( _valorDocumento );

        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            foreach(var movimento in
                    _storeContrib.Movimentos.SomenteEstabelecimento( _estabelecimento )
                        .SomenteModelos( modelos )
                        .SomenteCredito()
                        .GroupBy( c => new { c.Model, c.CardCode, c.SeriesStr, c.SubStr, c.Serial, DocDate = c.DocLanc } ) )
            {
                _codigoModelo.Value = movimento.Key.Model;
                _codigoParticipante.Value = movimento.Key.CardCode;
                _serie.Value = movimento.Key.SeriesStr;
                _subSerie.Value = movimento.Key.SubStr;
                _numDocumento.Value = movimento.Key.Serial;
                _dataDocumento.Value = movimento.Key.DocDate;
                _valorDocumento.Value = movimento.Sum( c => c.ValorContabil );

                AppendLine( stringBuilder );

                // The group is materialized once, so every child record gets the same list.
                var movs = movimento.ToList();

                foreach(var registro in _registroMovimentos)
                {
                    registro.Append( stringBuilder, movs );
                }
            }
        }

        public void Append(IStringBuilder stringBuilder, Estabelecimento estabelecimento)
        {
            _estabelecimento = estabelecimento;
            Append( stringBuilder );
        }

    }
}
