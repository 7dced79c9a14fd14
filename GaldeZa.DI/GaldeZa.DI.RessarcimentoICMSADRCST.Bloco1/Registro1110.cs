/*
 * Builds record 1110, one line per inbound document entry of the Item given as the first key.
 * Append filters the store's entries by item code and orders them by movement date, then document
 * number. For each entry it refills the shared field objects and writes a line, so each iteration
 * overwrites the previous values. Emitter data comes from the entry, and destination data comes
 * from the store's establishment. Two helpers adjust values: one reads the responsibility code
 * from the source document's table in the company database, falling back to the store's default;
 * the other realigns the document date to the year and month encoded in the access key.
 */
using System;
using System.Linq;
using GaldeZa.DI.Helpers;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.RessarcimentoICMS_ADRC_ST;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using Obberel.DI.B1.Documents;
using Obberel.DI;
using GaldeZa.Tipos;

namespace GaldeZa.DI.RessarcimentoICMSADRCST.Bloco1
{
    public class Registro1110 : Registro
    {
        #region Declarations

        private readonly IRessarcimentoADRCSTStore _ressarcimentoADRCSTfiscalStore;
        private readonly RessarcimentoIcmsADRCST _ressarcimentoICMSADRCST;
        
        private readonly NumericoData _dt_Doc = new NumericoData("DT_DOC", true);
        
        private readonly Numerico _cod_Resp_Ret = new Numerico("COD_RES_RET", 1, true, false, 0);
        
        private readonly Alpha _cst_Csosn = new Alpha("CST_CSOSN", 3, true, true, null);
        
        private readonly Alpha _chave = new Alpha("CHAVE", 44, false, true, null);
        
        private readonly Numerico _n_Nf = new Numerico("N_NF", 9, true, false, 0);
        
        private readonly Alpha _cnpj_Emit = new Alpha("CNPJ_EMIT", 14, false, true, null);
        
        private readonly Alpha _uf_Emit = new Alpha("UF_EMIT", 2, false, true, null);
        
        private readonly Alpha _cnpj_Dest = new Alpha("CNPJ_DEST", 14, false, true, null);
        
        private readonly Alpha _uf_Dest = new Alpha("UF_DEST", 2, false, true, null);
        
        private readonly Numerico _cfop = new Numerico("CFOP", 4, true, false, 0);
        
        private readonly Numerico _n_Item = new Numerico("N_ITEM", 3, true, false, 0);

        private readonly Alpha _unid_Item = new Alpha("UNID_ITEM", 10, false, true, null);
        
        private readonly Numerico _qtd_Entrada = new Numerico("QTD_ENTRADA", 1, true, false, 3);
        
        private readonly Numerico _vl_Unit_Item = new Numerico("VL_UNIT_ITEM", 1, true, false, 2);
        
        private readonly Numerico _vl_Bc_ICMS_ST = new Numerico("VL_BC_ICMS_ST", 1, true, false, 2);

        private readonly Numerico _vl_ICMS_Suport_Entr = new Numerico("VL_ICMS_SUPORT_ENTR", 1, true, false, 2);

        public static readonly string[] ModeloDocumentosNaoEletronicos = { "2D" };

        #endregion

        #region Constructor
        public Registro1110(IRessarcimentoADRCSTStore ressarcimentoADRCSTfiscalStore,
            RessarcimentoIcmsADRCST ressarcimentoICMSADRCST) : base("1110")
        {
        
            _ressarcimentoADRCSTfiscalStore = ressarcimentoADRCSTfiscalStore;
            _ressarcimentoICMSADRCST = ressarcimentoICMSADRCST;
            NotIncludeLineDelimiter = true;

            AddFields();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The base record holds the sixteen fields in this call sequence.
        /// </summary>
        private void AddFields()
        {
            AddField(_dt_Doc);
            AddField(_cod_Resp_Ret);
            AddField(_cst_Csosn);
            AddField(_chave);
            AddField(_n_Nf);
            AddField(_cnpj_Emit);
            AddField(_uf_Emit);
            AddField(_cnpj_Dest);
            AddField(_uf_Dest);
            AddField(_cfop);
            AddField(_n_Item);
            AddField(_unid_Item);
            AddField(_qtd_Entrada);
            AddField(_vl_Unit_Item);
            AddField(_vl_Bc_ICMS_ST);
            AddField(_vl_ICMS_Suport_Entr);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // The same precondition as record 1100 applies: the first key must be an Item, or
            // item.Codigo throws.
            var item = chaveRegistroSuperior.First() as Item;

            var estabelecimento = _ressarcimentoADRCSTfiscalStore.Estabelecimento;

            var entradaIdentNfse = _ressarcimentoADRCSTfiscalStore
                .RessarcimentoIcmsADRCST.RessarcimentoEntradas
                .Where(c => c.Item == item.Codigo);

            // Ordering by DataMov then Serial fixes the line sequence, so entries on the same date
            // come out by document number.
            var identNfsEntradasOrdenadas = entradaIdentNfse.OrderBy(c => c.DataMov).ThenBy(c => c.Serial)
                .ToList();
            
            foreach (var identNfEntrada in identNfsEntradasOrdenadas)
            {
                // Produto Entrada item_entrada qtd_entrada vl_unit_item vl_bc_icms_st vl_icms_suport_entr
                _dt_Doc.Value = ObterDataEntrada(identNfEntrada);
                _cod_Resp_Ret.Value = ObterValorCodRespICMSST(identNfEntrada);
                _cst_Csosn.Value = identNfEntrada.CSTIcms
                    .NoSimbols()
                    .FormatarCst();
                _chave.Value = identNfEntrada.ChaveAcesso;
                _n_Nf.Value = identNfEntrada.Serial;
                _cnpj_Emit.Value = identNfEntrada.CNPJ.NoSimbols().NoSpaces();
                _uf_Emit.Value = identNfEntrada.UF;
                // Destination CNPJ and UF come from the store's establishment and are identical on
                // every line.
                _cnpj_Dest.Value = estabelecimento.Cnpj.NoSimbols().NoSpaces();
                _uf_Dest.Value = estabelecimento.UF;
                _cfop.Value = identNfEntrada.CFOP;
                _n_Item.Value = identNfEntrada.LineNum;
                _unid_Item.Value = item.Unidade.NoSimbols().NoAccents();
                // Quantity is scaled by ItensPorUnidade, the same units record 1100 totals, so
                // these lines add up to its gross entry quantity before returns.
                _qtd_Entrada.Value = identNfEntrada.Quantidade * identNfEntrada.ItensPorUnidade;
                _vl_Unit_Item.Value = identNfEntrada.ValorUnitario;
                _vl_Bc_ICMS_ST.Value = identNfEntrada.BaseIcmsSt;
                _vl_ICMS_Suport_Entr.Value = identNfEntrada.ValorSuportado;
                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// The document's own code is used unless it is "0", in which case the store-wide
        /// CodRespRetIcmsST applies. A null result, as when no row matches, is not "0" and is
        /// returned as is. Any exception during the lookup yields "0" without trying the fallback.
        /// </summary>
        private string ObterValorCodRespICMSST(RessarcimentoADRCSTEntrada identNfsEntrada)
        {
            try
            {
                var codRespRetIcmsST = ObterValorCodRespIcmsSTDaNota(identNfsEntrada);
                return codRespRetIcmsST != "0" ?
                        codRespRetIcmsST
                        : _ressarcimentoADRCSTfiscalStore.RessarcimentoIcmsADRCST.CodRespRetIcmsST.ToString();
            }
            catch (Exception)
            {
                return "0";
            }
         }

        private string ObterValorCodRespIcmsSTDaNota(RessarcimentoADRCSTEntrada identNfsEntrada)
        {
            // The table name is "O" plus the suffix for the entry's document object type. It sits
            // in the database named by CompanyDb of the entry's entity.
            var tableSufix = DocumentObjectType.GetTableNameSufix((eDocumentObjectType)identNfsEntrada.ObjType);
            var nomeBaseDados = DBGaldeZa.GetByKey<Entidade>(identNfsEntrada.EntidadeId).CompanyDb;
            // Single quotes in DocEntry and closing brackets in the database name are doubled,
            // which keeps each inside its string literal or bracketed name.
            var docEntry = Convert.ToString(identNfsEntrada.DocEntry).Replace("'", "''");

            // ISNULL turns a NULL column into '0', which the caller treats as a cue to use the
            // store-wide default.
            var sql = ConvertExtension.ConvertSql(
                    $@"
             select isnull([U_TX_CodRespICMSST], '0')
             from [{nomeBaseDados.Replace("]", "]]")}]..[O{tableSufix}]
             where [DocEntry] = '{docEntry}'
            ");

            // The first column of the first row comes back as a string.
            return Connection.Instance
                    .SqlExecuteScalar<string>(sql, null);
        }
        
        /// <summary>
        /// Keys of 10 characters or fewer keep DataMov unchanged. For longer keys, characters 2–3
        /// give a two-digit year (added to 2000) and characters 4–5 give the month. If either
        /// differs from DataMov, the date is rebuilt with the key's year and month and DataMov's
        /// day.
        /// </summary>
        private DateTime ObterDataEntrada(RessarcimentoADRCSTEntrada ressarcimentoADRCSTEntrada)
        {
            // ChaveAcesso is read before the try, so a null key throws to the caller instead of
            // falling back.
            if (ressarcimentoADRCSTEntrada.ChaveAcesso.Length <= 10)
            {
                return ressarcimentoADRCSTEntrada.DataMov;
            }
            // pegar mês/ano da chave e converter em Data
            try
            {
                var mes = 0;
                var ano = 0;
                var mesChave = 0;
                var anoChave = 0;
                var dia = 0;

                DateTime novaDta;
                mes = ressarcimentoADRCSTEntrada.DataMov.Month;
                ano = ressarcimentoADRCSTEntrada.DataMov.Year;
                dia = ressarcimentoADRCSTEntrada.DataMov.Day;
                
                
                // For example, key characters "23" and "04" give year 2023 and month 4.
                anoChave = 2000 + ressarcimentoADRCSTEntrada.ChaveAcesso.Substring(2, 2).To<int>();
                mesChave = ressarcimentoADRCSTEntrada.ChaveAcesso.Substring(4, 2).To<int>();

                if (ano != anoChave || mes != mesChave)
                {
                    // Keeping DataMov's day can produce an invalid date, such as day 31 in a
                    // 30-day month. The constructor then throws, and the catch returns DataMov.
                    novaDta = new DateTime(anoChave, mesChave, dia);
                }
                else
                {
                    novaDta = ressarcimentoADRCSTEntrada.DataMov;
                }

                return novaDta;
            }
            catch (Exception )
            {
                // Non-numeric key digits or an invalid rebuilt date fall back to the unchanged
                // movement date.
                return ressarcimentoADRCSTEntrada.DataMov;
            }
        }

        

        #endregion
    }
}
