/*
 * Builds "L01" lines, one for each movement passed to Append, from a fixed set of formatted
 * fields, and nests the output of child movement records inside each line. The constructor
 * registers the fields with the base record and hands over the child records. Append then reuses
 * the same field objects for every movement, so each iteration must assign every field before
 * writing. Only the overload that takes a movement list produces output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DMS
{
    public class RegistroL1 : RegistroDms, IRegistroMovimentoGia
    {
        private readonly IStoreDms _storeDms;
        /// <summary>
        /// Kept as the caller's list itself, so records the caller adds after construction still
        /// take part in Append's ForEach.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        private readonly NumericoDataDmaBa _dataEmissao = new NumericoDataDmaBa("data", true, "dd/MM/yyyy");
        private readonly AlphaGiaSp _serie = new AlphaGiaSp("serie", 5, false, false, null);
        private readonly AlphaGiaSp _subSerie = new AlphaGiaSp("subSerie", 5, false, false, null);
        private readonly NumericoGiaSp _numeroNota = new NumericoGiaSp("numeroNota", 10, true, true, 0);
        private readonly NumericoGiaSp _tipoDoc = new NumericoGiaSp("tipo", 2, true, true, 0);
        private readonly AlphaGiaSp _situacaoNota = new AlphaGiaSp("Situacao", 1, false, false, null);
        private readonly NumericoGiaSp _valorServicoPrestado = new NumericoGiaSp("Valor", 15, true, true, 2);
        private readonly NumericoGiaSp _aliquota = new NumericoGiaSp("Aliq", 2, true, true, 2);
        private readonly NumericoGiaSp _codAtividade = new NumericoGiaSp("Ativ", 7, true, true, 0);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpjTomador = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly AlphaGiaSp _motivoCancelamento = new AlphaGiaSp("Motivo", 9, false, false, null);
        private readonly NumericoDataDmaBa _dataEmissaoNfSubstituta = new NumericoDataDmaBa("dataSub", true, "ddMMyyyy");
        private readonly AlphaGiaSp _serieNotaSubstituta = new AlphaGiaSp("SerieNFSub", 5, false, false, null);
        private readonly AlphaGiaSp _subSerieNotaSubstituta = new AlphaGiaSp("subSerieNotaSubstituta", 5, false, false, null);
        private readonly NumericoGiaSp _numeroNotaSubstituta = new NumericoGiaSp("NumeroNFSub", 10, true, true, 0);
        private readonly AlphaGiaSp _tipoNfDocSub = new AlphaGiaSp("TipoNFSub", 2, false, false, null);
        private readonly AlphaGiaSp _numeroOcorrencia = new AlphaGiaSp("numOco", 10, false, false, null);
        private readonly NumericoDataDmaBa _dataPublicacao = new NumericoDataDmaBa("dataPub", true, "ddMMyyyy");
        private readonly AlphaGiaSp _descMotivo = new AlphaGiaSp("Desc", 100, false, false, null);
        private readonly NumericoGiaSp _numMaqCuponFiscal = new NumericoGiaSp("numeroMaq", 14, true, true, 0);
        private readonly NumericoGiaSp _numContadorZ = new NumericoGiaSp("numContadorZ", 14, true, true, 0);
        private readonly NumericoGiaSp _numCupomFiscal = new NumericoGiaSp("numCupom", 14, true, true, 0);

        /// <summary>
        /// AddFields must run before anything is written so that the base record knows all of its
        /// fields.
        /// </summary>
        public RegistroL1(IStoreDms storeDms, List<IRegistroMovimentoGia> registroMovimentoGias) : base("L01")
        {
            _storeDms = storeDms;
            _registroMovimentoGias = registroMovimentoGias;
            AddFields();
            // ToList builds a new list for the base record, so later changes to the caller's list
            // reach _registroMovimentoGias but not this copy.
            AddRecords(_registroMovimentoGias.ToList<IRegistroGia>());
        }

        /// <summary>
        /// Registers all 22 fields, once each, in a fixed sequence; reordering these calls changes
        /// the order in which the base record receives them.
        /// </summary>
        private void AddFields()
        {
            AddField(_dataEmissao);
            AddField(_serie);
            AddField(_subSerie);
            AddField(_numeroNota);
            AddField(_tipoDoc);
            AddField(_situacaoNota);
            AddField(_valorServicoPrestado);
            AddField(_aliquota);
            AddField(_codAtividade);
            AddField(_cnpjTomador);
            AddField(_motivoCancelamento);
            AddField(_dataEmissaoNfSubstituta);
            AddField(_serieNotaSubstituta);
            AddField(_subSerieNotaSubstituta);
            AddField(_numeroNotaSubstituta);
            AddField(_tipoNfDocSub);
            AddField(_numeroOcorrencia);
            AddField(_dataPublicacao);
            AddField(_descMotivo);
            AddField(_numMaqCuponFiscal);
            AddField(_numContadorZ);
            AddField(_numCupomFiscal);
        }

        /// <summary>
        /// Always throws, so writing this record needs the movement list; callers must use the
        /// overload below.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An empty list writes nothing, and a null list throws when foreach starts.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The field objects are shared across iterations, and every one of the 22 is
            // reassigned here, so no value from the previous movement carries into the next line.
            foreach (var movimento in movimentos)
            {
                _dataEmissao.Value = movimento.DocLanc;
                _serie.Value = movimento.SeriesStr;
                _subSerie.Value = movimento.SubStr;
                _numeroNota.Value = movimento.Serial;
                // The document type is the same fixed value on every line, whatever the movement
                // holds.
                _tipoDoc.Value = "01";
                _situacaoNota.Value = movimento.Situacao;
                _valorServicoPrestado.Value = movimento.ValorContabil;
                _aliquota.Value = movimento.AliqIss;
                _codAtividade.Value = 0m;
                // Throws NullReferenceException if the movement has no Participante or that
                // participant has no Cnpj.
                _cnpjTomador.Value = movimento.Participante.Cnpj.GetNullIfIsEmpty();
                _motivoCancelamento.Value = 0m;
                _dataEmissaoNfSubstituta.Value = null;
                _serieNotaSubstituta.Value = 0m;
                _subSerieNotaSubstituta.Value = 0m;
                _numeroNotaSubstituta.Value = 0m;
                _tipoNfDocSub.Value = 0m;
                _numeroOcorrencia.Value = 0m;
                _dataPublicacao.Value = null;
                _descMotivo.Value = string.Empty;
                _numMaqCuponFiscal.Value = 0m;
                _numContadorZ.Value = 0m;
                _numCupomFiscal.Value = 0m;

                // Makes a new list holding all of the movements, not only the current one.
                var mov = movimentos.ToList();

                // Each child record receives the whole list on every pass, so with three movements
                // each child's Append runs three times, each time with all three.
                AppendLine(stringBuilder, b => 
                {
                    _registroMovimentoGias.ForEach(c => c.Append(b, mov));
                });
            }
        }
    }
}
