/*
 * Holds tax helpers: choosing a participant code from partner identifiers, checking whether a user
 * field exists in CUFD, and reading an effective tax rate. The two queries insert caller values
 * directly into SQL text, doubling quote characters as each dialect requires.
 */
using Obberel.DI;
using System;
using GaldeZa.Dominio.Enumeradores;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Helpers
{
    public static class TaxAuxiliar
    {
        /// <summary>
        /// The checks run in order and the first match wins. Origin 0 always gives bpCode. Origin 2
        /// with concatenarPNIE gives bpCode plus ie for a CPF-only partner and bpCode otherwise.
        /// Every other case falls through to the identifier rules: with cpf "111", empty cnpj, ie
        /// "ISENTO" and uf "SP", the IE test fails (the value is compared upper-cased) and the
        /// result is "111SP".
        /// </summary>
        public static string ObterCodigoParticipanteAPartirConfiguracaoEntidade(string cnpj, string cpf, string uf, int entidadeOrigemParticipante, string bpCode, string ie, bool concatenarPNIE = false)
        {
            if (entidadeOrigemParticipante == 0)
            {
                return bpCode;
            }

            if (entidadeOrigemParticipante == 2)
            {
                if (concatenarPNIE)
                {
                    if (!string.IsNullOrEmpty(cpf) && string.IsNullOrEmpty(cnpj))
                    {
                        return bpCode + ie;
                    }

                    return bpCode;
                }
            }

            if (string.IsNullOrEmpty(cpf) && string.IsNullOrEmpty(cnpj))
            {
                return bpCode;
            }

            if (string.IsNullOrEmpty(cpf))
            {
                return cnpj;
            }

            if (!string.IsNullOrEmpty(ie) && ie.ToUpper() != "ISENTO")
            {
                return cpf + ie;
            }

            if (string.IsNullOrEmpty(cnpj))
            {
                return cpf + uf;
            }

            return bpCode;
        }

        public static bool ExisteCampoDeUsuario(string nomeTabela, string nomeCampo, string companyDb)
        {
            var generator = Obberel.DI.SqlDialects.SqlDialectFactory.Generator;
            string tableName = generator.MakeFullTableName(companyDb, "CUFD");
            // FieldID + 1 makes a match with FieldID 0 return a non-zero value, so such a field is
            // not read as missing.
            var sql = $"Select {generator.SetQuote("FieldID")} + 1 " +
                      $"From {tableName} " +
                      $"Where {generator.SetQuote("TableID")} = '{nomeTabela?.Replace("'", "''")}' " +
                      $" And {generator.SetQuote("AliasID")} = '{nomeCampo?.Replace("'", "''")}'";

            return Connection.Instance.SqlExecuteScalar<int>(sql) == 0 ? false : true;
        }

        public static decimal ObterAliquotaPorTipoDeImposto(string codigoImposto, int tipoImposto, string companyDb)
        {
            // Joins OSTT to ONFT on NfTaxId and STC1 to OSTT on STAType, filtered by the ONFT
            // AbsId and the STCCode. The placeholders {0}, {1} and {2} are filled by string.Format
            // below.
            var sql = Connection.Instance.IsHana ? " Select      S1.\"EfctivRate\"" +
                                                   "  From    \"{0}\".OSTT TI ," +
                                                   "          \"{0}\".ONFT IP ," +
                                                   "          \"{0}\".STC1 S1" +
                                                   "   Where           TI.\"NfTaxId\" = IP.\"AbsId\"" +
                                                   "      and S1.\"STAType\" = TI.\"AbsId\"" +
                                                   "      and IP.\"AbsId\" = {1}" +
                                                   "      and S1.\"STCCode\" ='{2}'" : @"
                    Select
                        S1.EfctivRate
                    From    [{0}]..[OSTT] TI With (NOLOCK),
                            [{0}]..[ONFT] IP With (NOLOCK),
                            [{0}]..[STC1] S1 With (NOLOCK)
                    Where 
                            TI.NFTAXID =IP.ABSID
                        and S1.STATYPE =TI.ABSID
                        and IP.AbsId={1}
                        and S1.[STCCode] ='{2}'";

            // The database name is escaped per dialect, with '"' doubled on HANA and ']' doubled
            // elsewhere. tipoImposto is inserted as a number and the tax code has its single
            // quotes doubled.
            sql = string.Format(sql, Connection.Instance.IsHana ? companyDb?.Replace("\"", "\"\"") : companyDb?.Replace("]", "]]"), tipoImposto, codigoImposto?.Replace("'", "''"));

            return Connection.Instance.SqlExecuteScalar<decimal>(sql);
        }
    }
}
