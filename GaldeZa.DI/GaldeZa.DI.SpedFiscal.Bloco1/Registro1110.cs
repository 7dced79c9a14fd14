/*
 * Writes one 1110 line per item-key record of an export declaration. The declaration comes from
 * the first element passed to the IEnumerable<object> overload of Append. The constructor
 * registers nine fields, and that order is the column order of each line. For each matching
 * record, the same field objects are overwritten and then flushed by AppendLine, so every field
 * must be set inside the loop. Series, number and issuer CNPJ are cut out of the NF-e access key,
 * with declaration data used instead when the key is missing or short.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.Tipos;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1110 : Registro, IRegistroFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codigoParticipante = new Alpha("COD_PART", 60);
        private readonly Alpha _codigoModelo = new Alpha("COD_MOD", 2);
        private readonly Alpha _serie = new Alpha("SER", 4);
        private readonly Numerico _numeroDocumento = new Numerico("NUM_DOC", 9, true, false, 0);
        private readonly NumericoData _dataDocumento = new NumericoData("DT_DOC", true);
        private readonly Alpha _chave = new Alpha("CHV_NFE", 44);
        private readonly Numerico _numeroMemorando = new Numerico("NR_ MEMO", 1, true, false, 0); // senpre vazio
        private readonly Numerico _qtde = new Numerico("QTD", 18, false, false, 3);
        private readonly Alpha _unidade = new Alpha("UNID", 6);

        public Registro1110(IFiscalStore fiscalStore) : base("1110")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codigoParticipante);
            AddField(_codigoModelo);
            AddField(_serie);
            AddField(_numeroDocumento);
            AddField(_dataDocumento);
            AddField(_chave);
            AddField(_numeroMemorando);
            AddField(_qtde);
            AddField(_unidade);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos) { }
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // Only the first element is examined; an empty sequence, or a first element of any
            // other type, writes nothing.
            if (!(registros.FirstOrDefault() is DeclaracaoExportacaoDocumento declaracao))
                return;

            // Items must match both ItemCode and the declaration id, so each line belongs to this
            // item of this declaration.
            var declaracoesItemChave = _fiscalStore
                    .DeclaracoesItemChave.Where(c => c.ItemCode.Equals(declaracao.ItemCode) && c.DeclaracaoExportacaoId == declaracao.DeclaracaoExportacaoId).ToList();

            foreach (var declaracaoExportacaoItem in declaracoesItemChave)
            {
                // Model is the literal "55" whenever the declaration carries an entry-note key,
                // otherwise the declaration's own model code.
                _codigoModelo.Value = !string.IsNullOrEmpty(declaracao.ChaveNotaEntrada) ? "55" : declaracao.CodigoModeloFiscal;
                _serie.Value = ObterSerieNotaAPartirDaChave(declaracaoExportacaoItem.ChaveNfe, declaracao.SerieNotaEntrada);
                _numeroDocumento.Value = ObterNumeroDocumentoNotaAPartirDaChave(declaracaoExportacaoItem.ChaveNfe, declaracao.NumNotaEntrada);
                _dataDocumento.Value = _fiscalStore.ObterDataDocumento(declaracao, declaracaoExportacaoItem);
                _chave.Value = declaracaoExportacaoItem.ChaveNfe;
                _numeroMemorando.Value = string.Empty;
                _qtde.Value = declaracaoExportacaoItem.Quantidade;
                _unidade.Value = declaracao.UnItem;


                // The participant's CNPJ, stripped of symbols, is compared with the 14 CNPJ digits
                // of the key. With no match, a new Participante supplies the code. A missing or
                // short key compares against an empty string.
                var participanteTemp = _fiscalStore
                    .Participantes
                    .FirstOrDefault(c => c.Cnpj.NoSimbols() == ObterCnpjAPartirDaChave(declaracaoExportacaoItem.ChaveNfe))
                                       ?? new Participante();
                _codigoParticipante.Value = participanteTemp.CardCode;
                AppendLine(stringBuilder);
            }
        }

        private string ObterSerieNotaAPartirDaChave(string chaveNfe, string serieNota)
        {
            if (chaveNfe == null) return serieNota;
            if (chaveNfe.Length < Consts.TamanhoChaveNfe) return serieNota;
            // Characters 22 to 24 of the key hold the series, so a key with "001" there gives SER
            // 001.
            return chaveNfe.Substring(22, 3);
        }

        private int ObterNumeroDocumentoNotaAPartirDaChave(string chaveNfe, int numeroNota)
        {
            if (chaveNfe == null) return numeroNota;
            if (chaveNfe.Length < Consts.TamanhoChaveNfe) return numeroNota;
            // Characters 25 to 33 hold the nine-digit document number, converted with To<int>, so
            // "000001234" becomes 1234.
            return chaveNfe.Substring(25, 9).To<int>();
        }

        public string ObterCnpjAPartirDaChave(string chaveNfe)
        {
            if (chaveNfe == null) return string.Empty;
            if (chaveNfe.Length < Consts.TamanhoChaveNfe) return string.Empty;
            return chaveNfe.Substring(6, 14);
        }
    }
}
