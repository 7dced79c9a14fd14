/*
 * Writes "L02" records for a DMS output. The constructor registers a fixed, ordered set of
 * formatted fields and attaches the given movement records as child records. For each movement,
 * Append fills every field from the movement, its participant and the store settings, then writes
 * one line. The child records append their own content to that line. The field objects are shared
 * across iterations and overwritten for each movement.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;

namespace GaldeZa.DI.DMS
{
    public class RegistroL2 : RegistroDms, IRegistroMovimentoGia
    {
        private readonly IStoreDms _storeDms;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        /// <summary>
        /// Each field instance is reused for every output line, and Append assigns all thirteen
        /// before each write, so no value carries over from the previous movement.
        /// </summary>
        private readonly NumericoDataDmaBa _dataEmissao = new NumericoDataDmaBa("data", true);
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("serie", 5);
        private readonly AlphaGiaSp _subSerie = new AlphaGiaSp("serie", 5);
        private readonly NumericoGiaSp _numeroNota = new NumericoGiaSp("numeroNota", 10, true, true);
        private readonly NumericoGiaSp _tipoDoc = new NumericoGiaSp("tipo", 2, true, true);
        private readonly NumericoGiaSp _valorServicoPrestado = new NumericoGiaSp("Valor", 15, true, true, 2);
        private readonly AlphaGiaSp _issRetido = new AlphaGiaSp("ISSRET", 1);
        private readonly NumericoGiaSp _aliquotaIss = new NumericoGiaSp("Aliq", 4, true, true);
        private readonly NumericoGiaSp _valorIss = new NumericoGiaSp("Valor", 15, true, true, 2);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpjPrestador = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly AlphaGiaSp _municipio = new AlphaGiaSp("Municipio", 3);
        private readonly NumericoDataDmaBa _dataRetencao = new NumericoDataDmaBa("dataRet", true);
        private readonly AlphaGiaSp _indicador = new AlphaGiaSp("indicador", 1);

        /// <summary>
        /// The child list is kept for use in Append and is also registered with the base record as
        /// sub-records.
        /// </summary>
        public RegistroL2(IStoreDms storeDms,
            List<IRegistroMovimentoGia> registroMovimentoGias)
            : base("L02")
        {
            _storeDms = storeDms;
            _registroMovimentoGias = registroMovimentoGias;

            AddFields();

            AddRecords(registroMovimentoGias.Cast<IRegistroGia>().ToList());
        }

        /// <summary>
        /// The order of these calls sets the column order of the written line, so reordering them
        /// changes the record layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_dataEmissao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroNota);
            AddField(_tipoDoc);
            AddField(_valorServicoPrestado);
            AddField(_issRetido);
            AddField(_aliquotaIss);
            AddField(_valorIss);
            AddField(_cnpjPrestador);
            AddField(_municipio);
            AddField(_dataRetencao);
            AddField(_indicador);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Writes one line per movement in the list, with each movement filling the shared fields
        /// before its line is written.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            foreach (var movimento in movimentos)
            {
                _dataEmissao.Value = movimento.DocLanc;
                _serie.Value = movimento.SeriesStr;
                _subSerie.Value = movimento.SubStr;
                _numeroNota.Value = movimento.Serial;
                _tipoDoc.Value = "01";
                _valorServicoPrestado.Value = movimento.ValorContabil;
                _aliquotaIss.Value = movimento.AliqIss;
                _valorIss.Value = movimento.ValorIss;
                _cnpjPrestador.Value = movimento.Participante.Cnpj.GetNullIfIsEmpty();
                // A participant municipality code equal to this literal gives "SSA"; any other
                // value, including null, gives "OUT".
                _municipio.Value = movimento.Participante.CodigoMunicipio == "2927408" ? "SSA" : "OUT";

                // Only a positive retained ISS value sets "S"; zero or negative sets "N" and
                // clears the retention date.
                if (movimento.ValorIssRetido > 0)
                {
                    _issRetido.Value = "S";
                    // The retention date is the store's reference date plus one month, so a
                    // reference date of 15 March gives 15 April.
                    _dataRetencao.Value = _storeDms.DataReferencia.AddMonths(1);
                }
                else
                {
                    _issRetido.Value = "N";
                    _dataRetencao.Value = null;
                }

                _indicador.Value = _storeDms.SimlesNacional ? "S" : "N";

                var mov = movimentos.ToList();
                // Each child record appends its content to the same line that receives the current
                // field values.
                AppendLine(stringBuilder, builder => _registroMovimentoGias.ForEach(b => b.Append(builder, mov)));
            }
        }
    }
}
