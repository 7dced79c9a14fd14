/*
 * Writes export declaration records 1100, one line per distinct declaration, each followed by the
 * lines of its child records. Declarations from the store are grouped by document type,
 * declaration number, nature, averbação date and declaration date. The group key fills those five
 * fields, and each remaining field takes the greatest value found among the group's rows. After
 * each 1100 line, every child record receives that declaration's rows, so nested 1105 and 1110
 * lines appear directly under their parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using NumericoCodigoIdentificacao = GaldeZa.DI.Sped.Campos.NumericoCodigoIdentificacao;

namespace GaldeZa.DI.SpedFiscal.Bloco1
{
    public class Registro1100 : Sped.Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Numerico _tipoDocumento = new Numerico("IND_DOC", 1);
        private readonly Alpha _numeroDeclaracao = new Alpha("NRO_DE", 14);
        private readonly NumericoData _dataDeclaracao = new NumericoData("DT_DE");
        private readonly Numerico _natureza = new Numerico("NAT_EXP", 1);
        private readonly Alpha _numeroRegistro = new Alpha("NRO_RE", 12);
        private readonly NumericoData _dataRegistro = new NumericoData("DT_RE");
        private readonly Alpha _numeroConhecimento = new Alpha("CHC_EMB", 18);
        private readonly NumericoData _dataConhecimento = new NumericoData("DT_CHC");
        private readonly NumericoData _dataAverbacao = new NumericoData("DT_AVB");
        private readonly NumericoCodigoIdentificacao _tipoConhecimento = new NumericoCodigoIdentificacao("TP_CHC", 2);
        private readonly Numerico _sisComexCode = new Numerico("PAIS", 3);

        public Registro1100(IFiscalStore fiscalStore, List<IRegistroFilho> registrosFilhos) : base("1100")
        {
            _fiscalStore = fiscalStore;
            _registrosFilhos = registrosFilhos;
            // The children are kept in _registrosFilhos for Append and are also added to the
            // inherited Registros collection.
            _registrosFilhos.ForEach(c => Registros.Add(c));
            AddFields();
        }
        private void AddFields()
        {
            AddField(_tipoDocumento);
            AddField(_numeroDeclaracao);
            AddField(_dataDeclaracao);
            AddField(_natureza);
            AddField(_numeroRegistro);
            AddField(_dataRegistro);
            AddField(_numeroConhecimento);
            AddField(_dataConhecimento);
            AddField(_dataAverbacao);
            AddField(_tipoConhecimento);
            AddField(_sisComexCode);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Nothing is written unless the store marks record 1100 as present, which is the same
            // flag that 1010 uses for IND_EXP.
            if (!_fiscalStore.Registro1100)
            {
                return;
            }

            // An anonymous-type key compares its five values by value, so rows with equal key
            // fields form a single declaration line.
            var registrosAgrupados = _fiscalStore.Declaracoes
                .GroupBy(c => new { c.TipoDocumentoId, c.NumeroDeclaracao, c.NaturezaId, c.DataAverbacao, c.DataDeclaracao });

            foreach (var declaracao in registrosAgrupados)
            {
                _tipoDocumento.Value = declaracao.Key.TipoDocumentoId;
                _numeroDeclaracao.Value = declaracao.Key.NumeroDeclaracao;
                _dataDeclaracao.Value = declaracao.Key.DataDeclaracao;
                _natureza.Value = declaracao.Key.NaturezaId;
                // Non-key fields use Max over the group, so when rows disagree the greatest value
                // in the group is written.
                _numeroRegistro.Value = declaracao.Max(c => c.NumeroRegistro);
                // The registration date is taken only when the document type is 0; every other
                // type gets DateTime.MinValue.
                _dataRegistro.Value = declaracao.Key.TipoDocumentoId == 0 ? declaracao.Max(c => c.DataRegistro) : DateTime.MinValue;
                _numeroConhecimento.Value = declaracao.Max(c => c.NumeroConhecimento);
                _dataConhecimento.Value = declaracao.Max(c => c.DataConhecimento);
                _dataAverbacao.Value = declaracao.Key.DataAverbacao;
                _tipoConhecimento.Value = declaracao.Max(c => c.TipoConhecimentoId);
                _sisComexCode.Value = declaracao.Max(c => c.SisComexCode);
                AppendLine(stringBuilder);

                // The store is filtered again with the same five key values to get this group's
                // rows. The query is lazy and runs each time a child enumerates it.
                var movimentoDoRegistro = _fiscalStore.Declaracoes
                    .Where(c => c.TipoDocumentoId == declaracao.Key.TipoDocumentoId && c.NumeroDeclaracao == declaracao.Key.NumeroDeclaracao &&
                                c.DataDeclaracao == declaracao.Key.DataDeclaracao && c.NaturezaId == declaracao.Key.NaturezaId &&
                                c.DataAverbacao == declaracao.Key.DataAverbacao);

                //Um Registro 1105 pode conter um ou mais Registros 1110, um Registro 1100 pode conter um ou mais Registros 1105.
                foreach (var registroFilho in _registrosFilhos)
                {
                    // The filtered rows are passed as the parent key, so the children see only
                    // this declaration's rows.
                    registroFilho.Append(stringBuilder, movimentoDoRegistro);
                }
            }
        }
    }
}
