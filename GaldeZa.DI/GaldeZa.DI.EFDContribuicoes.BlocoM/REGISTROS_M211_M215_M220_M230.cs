/*
 * Writes the EFD-Contribuições block M child rows M211, M215, M220 and M230 from lists of
 * PisCofins settings objects. Each class registers its field objects once in its constructor. Its
 * IEnumerable Append then walks the supplied registros and keeps only the elements that are lists
 * of its own row type. For each row it copies the properties into those shared field objects and
 * calls AppendLine once. RegistroM220 also owns child records: after each M220 line it hands that
 * row's RegistrosM225 to every child, so the child lines follow their parent. The field objects
 * are instance state reused across rows, so one instance must not run two Appends at the same
 * time.
 */
using System.Collections.Generic;
using GaldeZa.DI.PisCofins.Blocos;
using GaldeZa.DI.PisCofins.Settings.ValueObjects;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.BlocoM
{
    /// <summary>
    /// Record M211 writes one line per PisCofinsM211 row, with the cooperative type code and the
    /// contribution base before and after the cooperative exclusions.
    /// </summary>
    public class RegistroM211 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The field objects are created once per instance and reused. Append overwrites their
        /// Value for every row rather than building new fields.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _identificacaoTipoCooperativa = new NumericoCodigoIdentificacao("IND_TIP_COOP", 2, isMandatory: true);
        private readonly Numerico _baseContribuicao =               new Numerico("VL_BC_CONT_ANT_EXC_COOP", 19, isMandatory: true);
        private readonly Numerico _baseExclusaoEspecificaCooper =   new Numerico("VL_EXC_COOP_GER", 19, isMandatory: false);
        private readonly Numerico _valorExclusaoBaseEspecifica =    new Numerico("VL_EXC_ESP_COOP", 19, isMandatory: false);
        private readonly Numerico _baseAposExclusoes =              new Numerico("VL_BC_CONT", 19, isMandatory: true);
        public RegistroM211(IContribStore storeContrib) : base("M211")
        {
            _storeContrib = storeContrib;
            // The fields are registered in the constructor, so they are in place before any Append
            // call sets their values.
            AddiFields();
        }
         private void AddiFields()
        {
            AddField(_identificacaoTipoCooperativa);
            AddField(_baseContribuicao);
            AddField(_baseExclusaoEspecificaCooper);
            AddField(_valorExclusaoBaseEspecifica);
            AddField(_baseAposExclusoes);
        }

        /// <summary>
        /// The pattern test skips any element of registros that is not a List&lt;PisCofinsM211&gt;,
        /// including null elements. An empty sequence writes nothing. Several matching lists are
        /// written one after another, in sequence order.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofins.Settings.PisCofinsM211> pisCofinsM211)
                {
                    foreach (var item in pisCofinsM211)
                    {
                        // Every field is assigned before AppendLine. The field objects keep their
                        // last value, so a field left unassigned here would carry over the
                        // previous row's value.
                        _identificacaoTipoCooperativa.Value = item.TipoSociedadeCooperativa;
                        _baseContribuicao.Value = item.BaseCalculoContribAntesExclusoesCooperativas;
                        _baseExclusaoEspecificaCooper.Value = item.ValorExclusaoEspecificasGeral;
                        _valorExclusaoBaseEspecifica.Value = item.ValorExclusoesBaseEspecificaTipoSociedade;
                        _baseAposExclusoes.Value = item.BaseCalculoAposExclusoesEspecificas;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
        /// <summary>
        /// This overload has an empty body, so M211 lines come only through the IEnumerable
        /// overload above.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior){}
    }

    /// <summary>
    /// Record M215 writes one line per PisCofinsM215 row: the adjustment indicator, value and code,
    /// plus optional document, description, reference date, account, CNPJ and complementary
    /// information.
    /// </summary>
    public class RegistroM215 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        private readonly Alpha _indicadorAjuste =               new Alpha("IND_AJ_BC", 1, isMandatory: true);
        private readonly Numerico _valorAjuste =                new Numerico("VL_AJ_BC", 19, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ_BC", 2, isMandatory: true);
        private readonly Alpha _numeroDocumento =               new Alpha("NUM_DOC", 255, isMandatory: false);
        private readonly Alpha _descricaoAjuste =               new Alpha("DESCR_AJ_BC", 255, isMandatory: false);
        /// <summary>
        /// DT_REF, COD_CTA, CNPJ and INFO_COMPL are built without isMandatory, so they get whatever
        /// default their constructors use.
        /// </summary>
        private readonly NumericoData _dataReferenciaAjuste =   new NumericoData("DT_REF");
        private readonly Alpha _codigoDaConta =                 new Alpha("COD_CTA", 255);
        private readonly Alpha _cnpj =                          new Alpha("CNPJ", 14);
        private readonly Alpha _infoComplementar =              new Alpha("INFO_COMPL", 255);
        public RegistroM215(IContribStore storeContrib) : base("M215")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
            AddField(_codigoDaConta);
            AddField(_cnpj);
            AddField(_infoComplementar);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) { }
        /// <summary>
        /// This follows the same pattern as the M211 loop. Elements that are not
        /// List&lt;PisCofinsM215&gt; are skipped, and each row yields exactly one line.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofins.Settings.PisCofinsM215> pisCofinsM215)
                {
                    foreach (var item in pisCofinsM215)
                    {
                        // All nine fields are set before AppendLine so that no value leaks over
                        // from the row before.
                        _indicadorAjuste.Value = item.IndTipoAjusteId;
                        _valorAjuste.Value = item.ValorAjuste;
                        _codigoAjuste.Value = item.CodAjuste;
                        _numeroDocumento.Value = item.NumProcesso;
                        _descricaoAjuste.Value = item.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = item.DocDate;
                        _codigoDaConta.Value = item.CodigoDaContaAnalitica;
                        _cnpj.Value = item.CnpjDoEstabelecimento;
                        _infoComplementar.Value = item.InformacaoComplementar;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Record M220 writes one adjustment line per PisCofinsM220 row, followed by the lines that its
    /// child records produce from that row's RegistrosM225.
    /// </summary>
    public class RegistroM220 : Registro, IRegistroFilho
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// The children are called under each M220 line in list order. The same list is also
        /// registered through AddRecord in the constructor.
        /// </summary>
        private readonly List<IRegistroFilho> _registrosFilhos;
        private readonly Alpha _indicadorAjuste =           new Alpha("IND_AJ", 1, isMandatory: true);
        private readonly Numerico _valorAjuste =            new Numerico("VL_AJ", 19, isMandatory: true);
        private readonly NumericoCodigoIdentificacao _codigoAjuste = new NumericoCodigoIdentificacao("COD_AJ", 2, isMandatory: true);
        private readonly Alpha _numeroDocumento =            new Alpha("NUM_DOC", 255);
        private readonly Alpha _descricaoAjuste =           new Alpha("DESCR_AJ", 255);
        private readonly NumericoData _dataReferenciaAjuste = new NumericoData("DT_REF");
        public RegistroM220(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("M220")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;
            // Only the reference to the caller's list is stored. Children added to or removed from
            // that list later change which children Append calls.
            _registrosFilhos.ForEach(c => AddRecord(c));
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_indicadorAjuste);
            AddField(_valorAjuste);
            AddField(_codigoAjuste);
            AddField(_numeroDocumento);
            AddField(_descricaoAjuste);
            AddField(_dataReferenciaAjuste);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }

        /// <summary>
        /// Elements that are not List&lt;PisCofinsM220&gt; are skipped. Child output exists only
        /// for rows that pass this test, since the children are called from inside the row loop.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if (registro is List<PisCofins.Settings.PisCofinsM220> pisCofinsM220)
                {
                    foreach (var item in pisCofinsM220)
                    {
                        _indicadorAjuste.Value = item.IndTipoAjusteId;
                        _valorAjuste.Value = item.ValorAjuste;
                        _codigoAjuste.Value = item.CodAjuste;
                        _numeroDocumento.Value = item.NumProcesso;
                        _descricaoAjuste.Value = item.DescricaoAjuste;
                        _dataReferenciaAjuste.Value = item.DataReferencia;
                        // AppendLine comes before the child loop, so each M220 line is written
                        // ahead of its own child lines.
                        AppendLine(stringBuilder);

                        foreach (var item2 in _registrosFilhos)
                        {
                             // RegistrosM225 is wrapped in a one-element list so that it reaches
                             // the child as a single registro. This matches the shape the Append
                             // loops here expect, where each element is itself a list of rows.
                             item2.Append(stringBuilder,
                                new List<object> { item.RegistrosM225 });
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Record M230 writes one line per PisCofinsM230 row, carrying the CNPJ, the sales and
    /// not-received amounts, the deferred contribution and credit, and the credit type code.
    /// </summary>
    public class RegistroM230 : Registro, IRegistroFilho
    {
        private readonly IContribStore _contribStore;
        /// <summary>
        /// Here CNPJ is a NumericoCodigoIdentificacao, whereas RegistroM215 holds its CNPJ as an
        /// Alpha field.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj =                new NumericoCodigoIdentificacao("CNPJ", 14, isMandatory: true);
        private readonly Numerico _valorVendas =                            new Numerico("VL_VEND", 19, isMandatory: true);
        private readonly Numerico _valorNaoRecebido =                       new Numerico("VL_NAO_RECEB", 19, isMandatory: true);
        private readonly Numerico _valorContribuicaoDiferida =              new Numerico("VL_CONT_DIF", 19, isMandatory: true);
        private readonly Numerico _valorCreditoDiferido =                   new Numerico("VL_CRED_DIF", 19);
        private readonly Alpha _tipoCreditoDiferido =                       new Alpha("COD_CRED", 3);
        public RegistroM230(IContribStore contribStore) : base("M230")
        {
            _contribStore = contribStore;
            AddiFields();
        }
        private void AddiFields()
        {
            AddField(_cnpj);
            AddField(_valorVendas);
            AddField(_valorNaoRecebido);
            AddField(_valorContribuicaoDiferida);
            AddField(_valorCreditoDiferido);
            AddField(_tipoCreditoDiferido);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior){}
        /// <summary>
        /// Elements that are not List&lt;PisCofinsM230&gt;, null ones included, are ignored. Each
        /// remaining row produces one line, in list order.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            foreach (var registro in registros)
            {
                if(registro is List<PisCofins.Settings.PisCofinsM230> pisCofinsM230)
                {
                    foreach (var item in pisCofinsM230)
                    {
                        // All six fields are overwritten before AppendLine, so every line reflects
                        // only the current row.
                        _cnpj.Value = item.Cnpj;
                        _valorVendas.Value = item.ValorVenda;
                        _valorNaoRecebido.Value = item.ValorNaoRecebido;
                        _valorContribuicaoDiferida.Value = item.ValorContribDiferida;
                        _valorCreditoDiferido.Value = item.ValorCreditoDiferido;
                        _tipoCreditoDiferido.Value = item.CodigoTipoCredito;
                        AppendLine(stringBuilder);
                    }
                }
            }
        }
    }
}
