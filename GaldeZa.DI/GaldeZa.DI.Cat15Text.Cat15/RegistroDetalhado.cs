/*
 * Writes the detailed records of a Cat15 text file, one line per fiscal document, from the store's
 * movements and entities. The constructor registers fifteen fields with the base class through
 * AddField. Append then groups the movements by document and entity, sorts the groups, and turns
 * each group into one line. For each line it sets every field's value, collects the fields in
 * _conteudo, calls AppendLine and clears _conteudo before the next line.
 */
using System.Linq;
using GaldeZa.DI.Cat15Text.Campos;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Cat15Text.Cat15
{
    public class RegistroDetalhado : RegistroCat15
    {
        private readonly ICat15Store _cat15Store;
        /// <summary>
        /// Holds the fields set for the current line. SetValue appends to it and Append clears it
        /// after every line, so no field carries over into the next line.
        /// </summary>
        private readonly IStringBuilder _conteudo;
        NumericoCodigoIdentificacaoCat15 _cnpjCpfImpressor = new NumericoCodigoIdentificacaoCat15("CNPJImpressor", 14, true);
        AlphaCat15 _numeroCodigoFatura = new AlphaCat15("NumeroCodigoFaturaImpressor", 20, false);

        NumericoCodigoIdentificacaoCat15 _cnpjCpf = new NumericoCodigoIdentificacaoCat15("CNPJ", 14, true);
        NumericoCodigoIdentificacaoCat15 _cnpjCpfDestNf = new NumericoCodigoIdentificacaoCat15("CnpjCpfDestNf", 14, true);
        NumericoDataAnoMes _referenciaApuracao = new NumericoDataAnoMes("ReferenciaApuracao", true);
        NumericoCodigoIdentificacaoCat15 _modeloDocFiscal = new NumericoCodigoIdentificacaoCat15("ModeloDocFiscal", 2, true);
        AlphaCat15 _serieSubSerie = new AlphaCat15("SerieSubSerie", 3, false);
        NumericoCodigoIdentificacaoCat15 _numeroNf = new NumericoCodigoIdentificacaoCat15("NumeroNf", 9, true);
        NumericoDataCat15 _dataEmissao = new NumericoDataCat15("DataEmissao", true);
        NumericoCat15 _valorTotal = new NumericoCat15("ValorTotal", 12, true, true, 2);
        NumericoCat15 _bcIcms = new NumericoCat15("BC Icms", 12, true, true, 2);
        NumericoCat15 _icms = new NumericoCat15("Icms", 12, true, true, 2);
        NumericoCat15 _operIsentasOuNaoTrib = new NumericoCat15("Isentas ou nao trib.", 12, true, true, 2);
        NumericoCat15 _outrosValoresNaoCompoemBCIcms = new NumericoCat15("Outros valores nao compoem BC Icms", 12, true, true, 2);
        AlphaCat15 _situacao = new AlphaCat15("Situacao", 1, false, true);

        public RegistroDetalhado(ICat15Store cat15Store)
        {
            _cat15Store = cat15Store;
            AddFields();
            _conteudo = new StringBuilderSped(new System.Text.StringBuilder());
        }

        void AddFields()
        {
            AddFieldLayot();
        }

        /// <summary>
        /// The fields are registered with the base class in the order of these calls, so moving a
        /// call changes where that field sits in the sequence.
        /// </summary>
        void AddFieldLayot()
        {
            AddField(_cnpjCpfImpressor);
            AddField(_numeroCodigoFatura);
            AddField(_cnpjCpf);
            AddField(_cnpjCpfDestNf);
            AddField(_referenciaApuracao);
            AddField(_modeloDocFiscal);
            AddField(_serieSubSerie);
            AddField(_numeroNf);
            AddField(_dataEmissao);
            AddField(_valorTotal);
            AddField(_bcIcms);
            AddField(_icms);
            AddField(_operIsentasOuNaoTrib);
            AddField(_outrosValoresNaoCompoemBCIcms);
            AddField(_situacao);
        }

        public override void Append(IStringBuilder stringBuilder, string hash)
        {
            // Uses the printer's CNPJ when it is non-empty and its CPF otherwise. The same value
            // goes on every line.
            var cnpjCpfImpressor = !string.IsNullOrEmpty(_cat15Store.Impressor.CNPJ) ? _cat15Store.Impressor.CNPJ : _cat15Store.Impressor.CPF;

            (from movimento in _cat15Store.Movimentos join ent in _cat15Store.Entidades on movimento.Entidade equals ent.ID
            group new { movimento = movimento, ent = ent } by new { movimento.DocEntry, movimento.ObjType, ent.ID } into movGroup select new
            {
                // The inner join drops any movement whose Entidade matches no entity ID. Each
                // group is one document (DocEntry, ObjType) for one entity. Identifying columns
                // come from the group's first movement and the amounts are summed. For example,
                // two movements with ContabilMod21 of 100 and 50 give one line with valorTotal
                // 150. The destination falls back to Cpf when Cnpj is empty after NoSimbols.
                cnpjCpfImpressor = cnpjCpfImpressor.NoSimbols(),
                numeroCodigoFatura = movGroup.FirstOrDefault().movimento.NumeroFiscalEletronico,
                entidade = movGroup.FirstOrDefault().ent,
                cnpjCpfDestNf = !string.IsNullOrEmpty(movGroup.FirstOrDefault().movimento.Cnpj.NoSimbols()) ? movGroup.FirstOrDefault().movimento.Cnpj.NoSimbols() : movGroup.FirstOrDefault().movimento.Cpf.NoSimbols(),
                referenciaApuracao = movGroup.FirstOrDefault().movimento.DocLanc,
                modeloDocFiscal = movGroup.FirstOrDefault().movimento.Model,
                serieSubSerie = movGroup.FirstOrDefault().movimento.SeriesStr,
                numeroNf = movGroup.FirstOrDefault().movimento.Serial,
                dataEmissao = movGroup.FirstOrDefault().movimento.DocLanc,
                valorTotal = movGroup.Sum(x => x.movimento.ContabilMod21),
                bcIcms = movGroup.Sum(x => x.movimento.BaseIcmsMod21),
                aliqIcms = movGroup.Sum(x => x.movimento.AliqIcms),
                operIsentasOuNaoTrib = movGroup.Sum(x => x.movimento.ValorIcsmIsentas),
                valorIcms = movGroup.Sum(x => x.movimento.ValorIcms),
                outrosValoresNaoCompoemBCIcms = movGroup.Sum(x => x.movimento.ValorIcmsOutras),
                situacao = movGroup.FirstOrDefault().movimento.Situacao == "02" ? "S" : "N"
            }).OrderBy(s => s.cnpjCpfImpressor).
            ThenBy(s => s.entidade.ID).
            ThenBy(s => s.modeloDocFiscal).
            ThenBy(s => s.serieSubSerie).
            ThenBy(s => s.dataEmissao).
            ThenBy(s => s.numeroNf).
            ToList().ForEach(m =>
            {

                // Lines come in order of printer, entity ID, model, series, DocLanc and serial.
                // Each one sets the fields in the registered order before AppendLine writes to the
                // caller's stringBuilder.
                SetValue(_cnpjCpfImpressor, m.cnpjCpfImpressor);
                SetValue(_numeroCodigoFatura, m.numeroCodigoFatura);
                // Uses the entity's CNPJ when NoSimbols leaves it non-empty, and its CPF
                // otherwise.
                SetValue(_cnpjCpf, !string.IsNullOrEmpty(m.entidade.CNPJ.NoSimbols()) ? m.entidade.CNPJ.NoSimbols() : m.entidade.CPF.NoSimbols());
                SetValue(_cnpjCpfDestNf, m.cnpjCpfDestNf);
                // referenciaApuracao and dataEmissao both come from DocLanc. Only the field types
                // they are assigned to differ.
                SetValue(_referenciaApuracao, m.referenciaApuracao);
                SetValue(_modeloDocFiscal, m.modeloDocFiscal);
                SetValue(_serieSubSerie, m.serieSubSerie);
                SetValue(_numeroNf, m.numeroNf);
                SetValue(_dataEmissao, m.dataEmissao);
                SetValue(_valorTotal, m.valorTotal);
                SetValue(_bcIcms, m.bcIcms);
                SetValue(_icms, m.valorIcms);
                SetValue(_operIsentasOuNaoTrib, m.operIsentasOuNaoTrib);
                SetValue(_outrosValoresNaoCompoemBCIcms, m.outrosValoresNaoCompoemBCIcms);
                // The value is "S" only when the group's first movement has Situacao exactly "02",
                // and "N" otherwise.
                SetValue(_situacao, m.situacao);

                AppendLine(stringBuilder);
                // The buffer is cleared only after AppendLine, so the next line starts from an
                // empty buffer.
                _conteudo.Clear();

            });
        }

        /// <summary>
        /// Stores the value on the field and appends the field to _conteudo. Calling it twice for
        /// the same field in one line would append that field twice.
        /// </summary>
        void SetValue(ICampo pObject, object pValue)
        {
            pObject.Value = pValue;
            _conteudo.Append(pObject);
        }
    }
}
