/*
 * Builds summary lines from the movements, entities, printer and responsible-person data held in
 * an ICat15Store. Append joins movements to their entities, groups them by model, series and
 * entity, and totals each group. It writes one line per group in a sorted order. Each line is
 * produced by loading the group's values into the same field objects registered by the constructor
 * and then calling AppendLine. Those field instances are therefore shared state that is
 * overwritten on every row.
 */
namespace GaldeZa.DI.Cat15Text.Cat15
{
    using System.Linq;
    using System.Text;
    using GaldeZa.DI.Cat15Text;
    using GaldeZa.DI.Cat15Text.Campos;
    using GaldeZa.DI.Cat15Text.Dominio.Identificacao;
    using GaldeZa.DI.Cat15Text.Entradas;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Entidades;
    using Tipos;

    public class RegistroSumarizado : RegistroCat15
    {
        /// <summary>
        /// Source of all data read by Append. It is read on every call rather than captured at
        /// construction.
        /// </summary>
        private readonly ICat15Store _cat15Store;
        /// <summary>
        /// Collects the fields passed through SetValue and is cleared after each written line.
        /// </summary>
        private readonly IStringBuilder _conteudo;
     
        //Layout Sumarizado
        private readonly NumericoCodigoIdentificacaoCat15 _cnpjCpfImpressor = new NumericoCodigoIdentificacaoCat15("CNPJImpressor", 14, true);
        /// <summary>
        /// The Impressor block identifies the printer and its responsible person. IE is optional,
        /// while the name and contact fields are mandatory text slots, truncated or space-padded to
        /// widths such as 35.
        /// </summary>
        private readonly AlphaCat15 _ieImpressor = new AlphaCat15("IEImpressor", 14, false, false);
        private readonly AlphaCat15 _nomeRazaoSocialImpressor = new AlphaCat15("NomeRazaoSocialImpressor", 35, false, true);
        private readonly AlphaCat15 _responsavelApresentacaoImpressor = new AlphaCat15("ResponsavelApresentacaoImpressor", 35, false, true);
        private readonly AlphaCat15 _cargoResponsavelApresentacaoImpressor = new AlphaCat15("CargoResponsavelApresentacaoImpressor", 20, false, true);
        private readonly AlphaCat15 _telefoneResponsavelApresentacaoImpressor = new AlphaCat15("TelefoneResponsavelApresentacaoImpressor", 12, false, true);
        private readonly AlphaCat15 _emailResponsavelApresentacaoImpressor = new AlphaCat15("EmailResponsavelApresentacaoImpressor", 35, false, true);

        /// <summary>
        /// The Emitente block and the document data follow; they are filled per group from the
        /// joined entity and its movements.
        /// </summary>
        private readonly NumericoCodigoIdentificacaoCat15 _cnpjCpfEmitente = new NumericoCodigoIdentificacaoCat15("CNPJEmitente", 14, true);
        private readonly AlphaCat15 _ieEmitente = new AlphaCat15("IEEmitente", 14, false, false);
        private readonly AlphaCat15 _nomeRazaoSocialEmitente = new AlphaCat15("NomeRazaoSocialEmitente", 35, false, true);
        private readonly NumericoDataAnoMes _periodoRef = new NumericoDataAnoMes("PeriodoRef", true);
        private readonly NumericoCodigoIdentificacaoCat15 _modeloDocFiscal = new NumericoCodigoIdentificacaoCat15("ModeloDocFiscal", 2, true);
        private readonly AlphaCat15 _serieSubSerie = new AlphaCat15("SerieSubSerie", 3, false, false);
        private readonly NumericoCodigoIdentificacaoCat15 _numeroInicialNf = new NumericoCodigoIdentificacaoCat15("NumeroInicialNf", 9, true);
        private readonly NumericoCodigoIdentificacaoCat15 _numeroFinalNf = new NumericoCodigoIdentificacaoCat15("NumeroFinallNf", 9, true);
        /// <summary>
        /// Money fields are 12 digits with scale 2, so the last two digits hold the fraction.
        /// </summary>
        private readonly NumericoCat15 _valorTotal = new NumericoCat15("Valor Total", 12, true, true, 2);
        private readonly NumericoCat15 _bcIcms = new NumericoCat15("BC Icms", 12, true, true, 2);
        private readonly NumericoCat15 _icms = new NumericoCat15("Icms", 12, true, true, 2);
        private readonly NumericoCat15 _operIsentasOuNaoTrib = new NumericoCat15("Isentas ou nao trib.", 12, true, true, 2);
        private readonly NumericoCat15 _outrosValoresNaoCompoemBCIcms = new NumericoCat15("Outros valores nao compoem BC Icms", 12, true, true, 2);
        private readonly AlphaCat15 _situacao = new AlphaCat15("Situacao", 1, false, true);
        private readonly AlphaCat15 _codigoAutenticacaoDigital = new AlphaCat15("CodigoAutenticacao", 32, false, true);


        /// <summary>
        /// The fields are registered once here, and Append only changes their values.
        /// </summary>
        public RegistroSumarizado(ICat15Store cat15Store)
        {
            _cat15Store = cat15Store;
            AddFields();
            _conteudo = new StringBuilderSped(new StringBuilder());
        }

        private void AddFields()
        {
            AddFieldLayotSumarizado();
        }

        /// <summary>
        /// Registration order follows the layout: printer block first, then emitter, period,
        /// document range, totals, status and authentication code.
        /// </summary>
        private void AddFieldLayotSumarizado()
        {
            AddField(_cnpjCpfImpressor);
            AddField(_ieImpressor);
            AddField(_nomeRazaoSocialImpressor);
            AddField(_responsavelApresentacaoImpressor);
            AddField(_cargoResponsavelApresentacaoImpressor);
            AddField(_telefoneResponsavelApresentacaoImpressor);
            AddField(_emailResponsavelApresentacaoImpressor);

            AddField(_cnpjCpfEmitente);
            AddField(_ieEmitente);
            AddField(_nomeRazaoSocialEmitente);
            AddField(_periodoRef);
            AddField(_modeloDocFiscal);
            AddField(_serieSubSerie);
            AddField(_numeroInicialNf);
            AddField(_numeroFinalNf);
            AddField(_valorTotal);
            AddField(_bcIcms);
            AddField(_icms);
            AddField(_operIsentasOuNaoTrib);
            AddField(_outrosValoresNaoCompoemBCIcms);
            AddField(_situacao);
            AddField(_codigoAutenticacaoDigital);
        }

        //Registros com valores
        public override void Append(IStringBuilder stringBuilder, string hash)
        {
            // The printer identifier falls back to CPF when CNPJ is null or empty, and the name
            // below falls back to NomeFantasia in the same way.
            var cnpjCpfImpressor = string.IsNullOrEmpty(_cat15Store.Impressor.CNPJ) ? _cat15Store.Impressor.CPF : _cat15Store.Impressor.CNPJ;
            var ieImpressor = _cat15Store.Impressor.IE;
            var nomeRazaoSocialImpressor = string.IsNullOrEmpty(_cat15Store.Impressor.RazaoSocial) ? _cat15Store.Impressor.NomeFantasia : _cat15Store.Impressor.RazaoSocial;

                // The inner join keeps only movements whose Entidade matches an entity ID, and
                // each group of model, series string and entity ID becomes one output row. Groups
                // are never empty, so FirstOrDefault yields a real element for entity, period,
                // model and series. The serial range and totals span the whole group: serials 10,
                // 11 and 15 give initial 10 and final 15. The printer values are equal on every
                // row, so the order is in effect by entity ID, model and series.
                _cat15Store.Movimentos.Join(_cat15Store.Entidades
                    , movimento => movimento.Entidade
                    , ent => ent.ID
                    , (movimento, ent) => new { movimento = movimento, ent = ent })
                   .GroupBy(a => new { Modelo = a.movimento.Model, Serie = a.movimento.SeriesStr, a.ent.ID }
                           , a => new { movimento = a.movimento, ent = a.ent })
                   .Select(movGroup => new
                   {
                       cnpjCpfImpressor = cnpjCpfImpressor.NoSimbols(),
                       ieImpressor = ieImpressor.NoSimbols(),
                       nomeRazaoSocialImpressor = nomeRazaoSocialImpressor,
                       responsavelApresentacaoImpressor = _cat15Store.Responsavel.Nome,
                       cargoResponsavelApresentacaoImpressor = _cat15Store.Responsavel.CargoNome,
                       telefoneResponsavelApresentacaoImpressor = _cat15Store.Responsavel.FoneDDD + _cat15Store.Responsavel.Fone,
                       emailResponsavelApresentacaoImpressor = _cat15Store.Responsavel.Email,
                       entidade = movGroup.FirstOrDefault().ent,
                       periodoRef = movGroup.FirstOrDefault().movimento.DocLanc,
                       modeloDocFiscal = movGroup.FirstOrDefault().movimento.Model,
                       serieSubSerie = movGroup.FirstOrDefault().movimento.SeriesStr,
                       numeroInicialNf = movGroup.Min(x => x.movimento.Serial),
                       numeroFinalNf = movGroup.Max(r => r.movimento.Serial),
                       valorTotal = movGroup.Sum(x => x.movimento.ContabilMod21),
                       bcIcms = movGroup.Sum(x => x.movimento.BaseIcmsMod21),
                       valorIcms = movGroup.Sum(x => x.movimento.ValorIcms),
                       operIsentasOuNaoTrib = movGroup.Sum(x => x.movimento.ValorIcsmIsentas),
                       outrosValoresNaoCompoemBCIcms = movGroup.Sum(x => x.movimento.ValorIcmsOutras),
                       situacao = movGroup.Sum(x => x.movimento.ValorIcmsOutras),
                       codigoAutenticacaoDigital = _cat15Store.SubstituicaoArquivo,
                       hash = hash
                   })
                      .OrderBy(s => s.cnpjCpfImpressor)
                      .ThenBy(s => s.entidade.ID)
                      .ThenBy(s => s.modeloDocFiscal)
                      .ThenBy(s => s.serieSubSerie)
                   .ToList()
                   .ForEach(m =>
                   {
                       // Each SetValue overwrites a shared field, so a row must be fully set and
                       // written before the next iteration starts.
                       SetValue(_cnpjCpfImpressor, m.cnpjCpfImpressor);
                       SetValue(_ieImpressor, m.ieImpressor);
                       SetValue(_nomeRazaoSocialImpressor, m.nomeRazaoSocialImpressor);
                       SetValue(_responsavelApresentacaoImpressor, m.responsavelApresentacaoImpressor);
                       SetValue(_cargoResponsavelApresentacaoImpressor, m.cargoResponsavelApresentacaoImpressor);
                       SetValue(_telefoneResponsavelApresentacaoImpressor, m.telefoneResponsavelApresentacaoImpressor);
                       SetValue(_emailResponsavelApresentacaoImpressor, m.emailResponsavelApresentacaoImpressor);
                       // The emitter identifier uses the entity's CNPJ stripped of symbols, or its
                       // CPF when that comes out empty.
                       SetValue(_cnpjCpfEmitente, string.IsNullOrEmpty(m.entidade.CNPJ.NoSimbols()) ? m.entidade.CPF.NoSimbols() : m.entidade.CNPJ.NoSimbols());
                       SetValue(_ieEmitente, m.entidade.IE.NoSimbols());
                       SetValue(_nomeRazaoSocialEmitente, m.entidade.RazaoSocial);
                       SetValue(_periodoRef, m.periodoRef);
                       SetValue(_modeloDocFiscal, m.modeloDocFiscal);
                       SetValue(_serieSubSerie, m.serieSubSerie);
                       // These render through NumericoCodigoIdentificacaoCat15, so the serials are
                       // zero-padded to nine digits.
                       SetValue(_numeroInicialNf, m.numeroInicialNf);
                       SetValue(_numeroFinalNf, m.numeroFinalNf);
                       // The totals pass through NumericoCat15 with scale 2 and are zero-padded to
                       // 12 digits.
                       SetValue(_valorTotal, m.valorTotal);
                       SetValue(_bcIcms, m.bcIcms);
                       SetValue(_icms, m.valorIcms);
                       SetValue(_operIsentasOuNaoTrib, m.operIsentasOuNaoTrib);
                       SetValue(_outrosValoresNaoCompoemBCIcms, m.outrosValoresNaoCompoemBCIcms);
                       SetValue(_situacao, m.situacao);

                    // The authentication code is assigned straight from the hash argument,
                    // bypassing SetValue, so it is not added to _conteudo.
                    _codigoAutenticacaoDigital.Value = hash;

                       // AppendLine from the base class receives the caller's builder once all
                       // fields hold this row's values, and _conteudo is then emptied for the next
                       // row.
                       AppendLine(stringBuilder);
                       _conteudo.Clear();
                   });
        }

        /// <summary>
        /// Assigns the value to the field object and records the field in _conteudo. Cleaning and
        /// padding happen only when the field is rendered through its ToString.
        /// </summary>
        private void SetValue(ICampo pObject, object pValue)
        {
            pObject.Value = pValue;
            _conteudo.Append(pObject);
        }
    }
}
