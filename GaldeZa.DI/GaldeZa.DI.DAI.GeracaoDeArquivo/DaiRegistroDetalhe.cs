/*
 * Writes one detail record 10 for each DaiSpDetalhe in the store's registration, followed by a
 * secondary IPTU record when that detail carries a secondary IPTU number. The same field objects
 * are reused for every detail: Append overwrites their values, renders the line through AppendLine
 * and moves on to the next detail. The secondary record is injected through the constructor and
 * receives the current detail, which it needs in order to write anything.
 */
using GaldeZa.DI.DAI.GeracaoDeArquivo.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DAI.GeracaoDeArquivo
{
    public class DaiRegistroDetalhe : RegistrosDai, IRegistrosMovimentoDai, IRegistroDaiSp
    {
        #region Fields

        private IDaiStore _daiStore;
        private readonly IRegistrosMovimentoDai _iptuSecudario;
        /// <summary>
        /// The transaction date is optional and is formatted as ddMMyyyy in eight characters.
        /// </summary>
        private readonly DataHoraDaiSp _dataTransacao = new DataHoraDaiSp("DATA_TRANSACAO", false, 8);
        private readonly NumericoDaiSp _codNatureza = new NumericoDaiSp("COD_NATUREZA", 1);
        private readonly NumericoDaiSp _codSutuacao = new NumericoDaiSp("COD_NATUREZA", 1);
        private readonly NumericoDaiSp _numeroIptu = new NumericoDaiSp("NUMERO_IPTU", 11);
        /// <summary>
        /// Money and area fields use Scale 2, so after the comma is removed two implied decimal
        /// digits remain inside the 12-character, zero-padded value.
        /// </summary>
        private readonly NumericoDaiSp _valorTrasacao = new NumericoDaiSp("VALOR_TRANSACAO", 12, scale: 2);
        private readonly NumericoDaiSp _cep = new NumericoDaiSp("CEP", 8);
        private readonly AlfaDaiSp _logradouro = new AlfaDaiSp("LOGRADOURO", 100);
        private readonly AlfaDaiSp _numero = new AlfaDaiSp("NUMERO", 20);
        private readonly AlfaDaiSp _complemento = new AlfaDaiSp("COMPLEMENTO", 50);
        private readonly AlfaDaiSp _bairro = new AlfaDaiSp("BAIRRO", 50);
        private readonly NumericoDaiSp _codImovel = new NumericoDaiSp("COD_TIPO_IMOVEL", 2);
        private readonly NumericoDaiSp _areaUtilConstruida = new NumericoDaiSp("AREA_UTIL_CONSTRUIDA", 12, scale: 2);
        private readonly NumericoDaiSp _areaTotalConstruida = new NumericoDaiSp("AREA_TOTAL_CONSTRUIDA", 12, scale: 2);
        private readonly NumericoDaiSp _anoConclusao = new NumericoDaiSp("ANO_CONCLUSAO", 4);
        private readonly NumericoDaiSp _areaTerreno = new NumericoDaiSp("AREA_TERRENO", 12, scale: 2);
        private readonly NumericoDaiSp _qtdVagasGaragem = new NumericoDaiSp("QTD_VAGAS_GARAGEM", 3);
        private readonly NumericoDaiSp _qtdDormitorio = new NumericoDaiSp("QTD_DORMITORIOS", 3);
        private readonly NumericoDaiSp _qtdBanheiro = new NumericoDaiSp("QTD_BANHEIROS", 3);
        private readonly NumericoDaiSp _fracaoIdeal = new NumericoDaiSp("FRACAO_IDEAL", 1, scale: 4);
        #endregion
        #region Construcotr

        public DaiRegistroDetalhe(
            IDaiStore daiStore,
            IRegistrosMovimentoDai iptuSecudario)
            : base("10")
        {
            _daiStore = daiStore;
            _iptuSecudario = iptuSecudario;

            // The AddField order here is the column order of every 10 line, right after the record
            // code.
            AddField(_dataTransacao);
            AddField(_codNatureza);
            AddField(_codSutuacao);
            AddField(_numeroIptu);
            AddField(_valorTrasacao);
            AddField(_cep);
            AddField(_logradouro);
            AddField(_numero);
            AddField(_complemento);
            AddField(_bairro);
            AddField(_codImovel);
            AddField(_areaUtilConstruida);
            AddField(_areaTotalConstruida);
            AddField(_anoConclusao);
            AddField(_areaTerreno);
            AddField(_qtdVagasGaragem);
            AddField(_qtdDormitorio);
            AddField(_qtdBanheiro);
            AddField(_fracaoIdeal);
        }

        #endregion
        public override void Append(IStringBuilder stringBuilder, DaiSpDetalhe daiSpDetalhe = null)
        {
            // Relies on the details loaded by the store; with no details, no 10 lines are written.
            foreach (var registro in _daiStore.DaiSpCadastro.DaiSpDetalhes)
            {
                _dataTransacao.Value = registro.DataDaTransacao;
                _codNatureza.Value = registro.CodDaNatureza;
                _codSutuacao.Value = registro.CodSitiuacao;
                _numeroIptu.Value = registro.NumeroIptu;
                _valorTrasacao.Value = registro.ValorTrasacao;
                _cep.Value = registro.Cep;
                _logradouro.Value = registro.Logradouro;
                _numero.Value = registro.Numero;
                _complemento.Value = registro.Complemento;
                _bairro.Value = registro.Bairro;
                _codImovel.Value = registro.CodTipoImovel;
                _areaUtilConstruida.Value = registro.AreaUtilConstruida;
                _areaTotalConstruida.Value = registro.AreaTotalConstruida;
                _anoConclusao.Value = registro.AnoConclusao;
                _areaTerreno.Value = registro.AreaTerreno;
                _qtdVagasGaragem.Value = registro.QtdVagasGaragem;
                _qtdDormitorio.Value = registro.QtdDormitorios;
                _qtdBanheiro.Value = registro.QtdBanheiros;

                // The detail line is written before its secondary line, so each 20 record follows
                // the 10 record it belongs to.
                AppendLine(stringBuilder);

                // A null or empty secondary number means no 20 record is written for this detail.
                if (!string.IsNullOrEmpty(registro.NumeroIptuSecundario))
                {
                    // The current detail is passed along; without it, the secondary record returns
                    // without writing.
                    _iptuSecudario.Append(stringBuilder, registro);
                }
            }
        }
    }
}
