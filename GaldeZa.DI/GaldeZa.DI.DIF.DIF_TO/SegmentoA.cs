/*
 * Builds the A header record from a store of settings and ledger data, and writes its child
 * movement records after it. The constructor registers the fields in output order, sets the values
 * that depend only on store enums and the clock, and adopts the given movement records as
 * children. Append then fills the values taken from the entity, establishment and accountant. It
 * writes the A line through AppendLine, with a callback that lets each child write its own lines
 * using the store's movements. Because the fixed values are computed once at construction, later
 * changes to the store reach only the fields set in Append.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Apuracao;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped.Models;
using GaldeZa.DI.Sped;
using TaxOne.Tipos;
using DifToCmp = GaldeZa.DI.DIF.Campos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoA : RegistroDifTo
    {
        /// <summary>
        /// The same list is passed to AddRecords, so these children are written by the Append
        /// callback and also counted by GetSum.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoDifs;
        private readonly IDifToStore _difToStore;

        /// <summary>
        /// Declaration order here does not set output order; AddFields does. The second constructor
        /// argument is the declared length of each field.
        /// </summary>
        private readonly DifToCmp.AlphaDifTo _inscricaoEstadual = new DifToCmp.AlphaDifTo("IscricaoEstadual", 9);
        private readonly DifToCmp.NumericoPeriodoDifTo _peridoReferencia = new DifToCmp.NumericoPeriodoDifTo("AnoReferencia", false, "yyyy");
        private readonly DifToCmp.AlphaDifTo _retificacao = new DifToCmp.AlphaDifTo("Retificaco", 1);
        private readonly DifToCmp.NumericoCodigoIdentificacaoDifTo _cnae = new DifToCmp.NumericoCodigoIdentificacaoDifTo("CNAE", 7);
        private readonly DifToCmp.AlphaDifTo _tipoEstabelecimento = new DifToCmp.AlphaDifTo("TipoEstabelecimento", 1);
        private readonly DifToCmp.AlphaDifTo _finalidade = new DifToCmp.AlphaDifTo("Finalidade", 1);
        private readonly DifToCmp.AlphaDifTo _tipoEscrituracao = new DifToCmp.AlphaDifTo("TipoEscrituracao", 1);
        private readonly DifToCmp.NumericoDifTo _regimeApuracao = new DifToCmp.NumericoDifTo("RegimeApuracao", 1);
        private readonly DifToCmp.NumericoDifTo _codMunicipioIbge = new DifToCmp.NumericoDifTo("CodigoMunicipioIBGE", 7);
        private readonly DifToCmp.NumericoDataDifToDdMmYyyy _dataInicialPeriodoFiscal = new DifToCmp.NumericoDataDifToDdMmYyyy("DataInicialPeriodoFiscal");
        private readonly DifToCmp.NumericoDataDifToDdMmYyyy _dataFinalPeriodoFiscal = new DifToCmp.NumericoDataDifToDdMmYyyy("DataFinalPeriodoFiscal");
        private readonly DifToCmp.NumericoCodigoIdentificacaoDifTo _cpfContador = new DifToCmp.NumericoCodigoIdentificacaoDifTo("CpfContador", 11);
        private readonly DifToCmp.AlphaDifTo _responsavel = new DifToCmp.AlphaDifTo("Responsavel", 80);
        private readonly DifToCmp.NumericoDifTo _saldoCaixaInicial = new DifToCmp.NumericoDifTo("SaldoInicialCaixa", 14, scale: 2);
        private readonly DifToCmp.NumericoDifTo _saldoCaixaFinal = new DifToCmp.NumericoDifTo("SaldoFinalCaixa", 14, scale: 2);
        private readonly DifToCmp.NumericoDifTo _valorPatrimonioLiquido = new DifToCmp.NumericoDifTo("ValorPatrimonioLiquido", 14, scale: 2);
        private readonly DifToCmp.AlphaDifTo _mudancaDomicilio = new DifToCmp.AlphaDifTo("MudançaDomicilio", 1);
        private readonly DifToCmp.AlphaDifTo _versaoArquivo = new DifToCmp.AlphaDifTo("versao", 6);

        /// <summary>
        /// The store must be assigned before SetCamposFixos, which reads it, and the fields must be
        /// registered before any AppendLine so they appear on the line.
        /// </summary>
        public SegmentoA(IDifToStore difToStore, List<IRegistroMovimentoGia> registroMovimentoDifs) : base("A")
        {
            _difToStore = difToStore;
            _registroMovimentoDifs = registroMovimentoDifs;
            AddFields();
            SetCamposFixos();
            AddRecords(registroMovimentoDifs.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_cnae);
            AddField(_tipoEstabelecimento);
            AddField(_finalidade);
            AddField(_tipoEscrituracao);
            AddField(_regimeApuracao);
            AddField(_codMunicipioIbge);
            AddField(_dataInicialPeriodoFiscal);
            AddField(_dataFinalPeriodoFiscal);
            AddField(_cpfContador);
            AddField(_responsavel);
            AddField(_saldoCaixaInicial);
            AddField(_saldoCaixaFinal);
            AddField(_valorPatrimonioLiquido);
            AddField(_mudancaDomicilio);
            AddField(_versaoArquivo);
        }

        private void SetCamposFixos()
        {
            // The version depends on the current clock; see ObterVersaoArquivo.
            _versaoArquivo.Value = ObterVersaoArquivo();

            // Matriz maps to 2, Filial to 1 and Unico to 3; any other value leaves the field
            // unset.
            switch (_difToStore.TipoEstabelecimentoDifToEnum)
            {
                case TipoEstabelecimentoDifToEnum.Matriz:
                    _tipoEstabelecimento.Value = "2";
                    break;
                case TipoEstabelecimentoDifToEnum.Filial:
                    _tipoEstabelecimento.Value = "1";
                    break;
                case TipoEstabelecimentoDifToEnum.Unico:
                    _tipoEstabelecimento.Value = "3";
                    break;
                default:
                    break;
            }

            // Anual maps to 1, Baixa to 2 and Suspensao to 4; no 3 is produced here, and other
            // values leave the field unset.
            switch (_difToStore.FinalidadeArquivoDifToEnum)
            {
                case FinalidadeDifToEnum.Anual:
                    _finalidade.Value = "1";
                    break;
                case FinalidadeDifToEnum.Baixa:
                    _finalidade.Value = "2";
                    break;
                case FinalidadeDifToEnum.Suspensao:
                    _finalidade.Value = "4";
                    break;
            }

            // Nao maps to N and Sim to S; any other value leaves Retificacao unset.
            switch (_difToStore.RetificacaoArquivoDifToEnum)
            {
                case RetificacaoDifToEnum.Nao:
                    _retificacao.Value = "N";
                    break;
                case RetificacaoDifToEnum.Sim:
                    _retificacao.Value = "S";
                    break;
            }

            // Only Simplificado sets a regime (3); every other type leaves RegimeApuracao at its
            // default.
            if (_difToStore.TipoDifToEnum == TipoDifToEnum.Simplificado)
            {
                _regimeApuracao.Value = "3";
            }

            // Anything other than Full, including unrecognised values, maps to 2.
            _tipoEscrituracao.Value = _difToStore.TipoEscrituracaoDifToEnum == TipoEscrituracaoDifToEnum.Full ? "1" : "2";
            _mudancaDomicilio.Value = _difToStore.MudancaDomicilio ? "S" : "N";
        }


        public override void Append(IStringBuilder stringBuilder)
        {
            // These values are read fresh on each Append, so calling Append again after the store
            // changes rewrites them, unlike the fields set in the constructor.
            Entidade entidade = _difToStore.Entidade;
            Contabilista contabilista = _difToStore.Contabilista;
            Estabelecimento estabelecimento = _difToStore.Estabelecimento;
            List<Movimento> movimentos = _difToStore.Movimentos;

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            // A null or empty CNAE is written as "0".
            _cnae.Value = string.IsNullOrEmpty(entidade.CnaeId) ? "0" : entidade.CnaeId;
            _codMunicipioIbge.Value = estabelecimento.CodigoMunicipio.ToString();
            _dataInicialPeriodoFiscal.Value = _difToStore.DataInicio;
            _dataFinalPeriodoFiscal.Value = _difToStore.DataFinal;
            _cpfContador.Value = contabilista.Cpf;
            _responsavel.Value = contabilista.Nome;

            var listAux = _difToStore.ResumoApuracaoIcmsSt.Where(c => c.UF == "TO").ToList();
            _valorPatrimonioLiquido.Value = _difToStore.ValorPatrimonioLiquido;
            _saldoCaixaInicial.Value = _difToStore.SaldoCaixaInicial;
            _saldoCaixaFinal.Value = _difToStore.SaldoCaixaFinal;

            // A new list is built before the callback runs, so the children iterate a list
            // separate from the store's own.
            List<Movimento> movimentos1 = movimentos.ToList();
            // The children's lines go to a side builder and follow the A line; each child raises
            // its own Count through its own AppendLine.
            AppendLine(stringBuilder, builder =>
            {
                _registroMovimentoDifs.ForEach(c => { c.Append(builder, movimentos1); });
            });
        }

        /// <summary>
        /// For a final date in year Y, the result is "Y.1" when Y is the current year and "(Y+1).1"
        /// otherwise. So a past year Y is reported as Y+1, and a future year is pushed one year
        /// further.
        /// </summary>
        private string ObterVersaoArquivo()
        {
            DateTime dataHoje = DateTime.Now;

            if (_difToStore.DataFinal.Year == dataHoje.Year)
            {
                return _difToStore.DataFinal.Year.ToString() + ".1";
            }

            DateTime dateFinalMaisUm = _difToStore.DataFinal.AddYears(1);
            return dateFinalMaisUm.Year.ToString() + ".1";
        }
    }
}
