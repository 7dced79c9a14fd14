/*
 * Extension methods read typed values from DataRow columns, turning database nulls into fixed
 * fallbacks (zero, null, false, default date or a caller-supplied code) instead of throwing. Most
 * readers check IsNull first and only then read or convert the value, so a null never reaches a
 * cast or parser. Conversion errors are rethrown as a plain Exception whose message names the
 * field and includes the full text of the original error. The two enum readers differ: they
 * swallow every error and return their fallback code.
 */
using Obberel.DI;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using GaldeZa.Tipos;

namespace GaldeZa.DI.Sped.Repositories
{
    public static class DataRowExtensions
    {
        /// <summary>
        /// Retorna o valor do campo no tipo Decimal sem gerar excessão se conter campo nulo.
        /// </summary>
        /// <param name="dataTRow">DataRow</param>
        /// <param name="columnName">Nome da coluna</param>
        /// <returns></returns>
        public static decimal FieldDecimal(this DataRow dataTRow, string columnName)
        {
            if (!dataTRow.IsNull(columnName))
            {
                return dataTRow.Field<decimal>(columnName);
            }

            return decimal.Zero;
        }
        public static int ObterValorInt(this DataRow linha, string nomeCampo)
        {
            try
            {
                // A null cell yields 0, so callers cannot tell a stored zero from a missing value.
                return (linha.IsNull(nomeCampo) == true) ? 0 : linha.Field<int>(nomeCampo);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static int ObterStringParaInt(this DataRow linha, string nomeCampo)
        {
            try
            {
                // The text is read through ObterValorString and then converted, so the column must
                // hold a string.
                int retorno = (linha.IsNull(nomeCampo) == true) ? 0 : ObterValorString(linha, nomeCampo).To<int>();
                return retorno;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static string ObterValorString(this DataRow linha, string nomeCampo)
        {
            try
            {
                return (linha.IsNull(nomeCampo) == true) ? null : linha.Field<string>(nomeCampo);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static string ObterValorStringSemEspacoLateral(this DataRow linha, string nomeCampo)
        {
            // The null-conditional keeps a null cell as null rather than turning it into an empty
            // string.
            return ObterValorString(linha, nomeCampo)?.Trim();
        }

        public static int ObterObjectParaInt(this DataRow linha, string nomeCampo)
        {
            try
            {
                // Reading as Object lets this accept any stored column type before conversion to
                // int.
                return (linha.IsNull(nomeCampo)) ? 0 : linha.Field<Object>(nomeCampo).To<int>();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static string ObterObjectParaString(this DataRow linha, string nomeCampo)
        {
            try
            {
                return (linha.IsNull(nomeCampo) == true) ? null : linha.Field<Object>(nomeCampo).To<string>();
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static bool ObterValorBool(this DataRow linha, string nomeCampo)
        {
            try
            {
                // A null cell is false. Otherwise the text is passed through NoSimbols,
                // upper-cased and compared with "SIM" or "1"; any other text, such as "NAO" or
                // "0", is false.
                return (!linha.IsNull(nomeCampo) && (linha.Field<string>(nomeCampo).NoSimbols().ToUpper().Equals("SIM") || linha.Field<string>(nomeCampo).NoSimbols().ToUpper().Equals("1")));
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }
        }

        public static decimal ObterValorDecimal(this DataRow linha, string nomeCampo)
        {
            if (linha.IsNull(nomeCampo))
            {
                return decimal.Zero;
            }

            // Trim runs before the empty check, so whitespace-only text also parses as "0".
            var campo = linha.Field<string>(nomeCampo).Trim();
            // The culture is chosen from the text itself: "1.234,56" contains a comma and is read
            // as pt-BR, giving 1234.56, while "12.5" has no comma and is read invariantly as 12.5.
            return decimal.Parse(campo == string.Empty ? "0" : campo, campo.Contains(",") ? new System.Globalization.CultureInfo("pt-BR") : System.Globalization.CultureInfo.InvariantCulture);
        }

        public static decimal ObterDecimal(this DataRow linha, string nomeCampo)
        {
            if (!linha.IsNull(nomeCampo))
            {
                return linha.Field<decimal>(nomeCampo);
            }

            return decimal.Zero;
        }

        public static DateTime ObterValorData(this DataRow linha, string nomeCampo)
        {
            DateTime retorno;
            try
            {
                // A null cell returns default(DateTime), which is DateTime.MinValue, not a null.
                retorno = (!linha.IsNull(nomeCampo)) ? linha.Field<DateTime>(nomeCampo) : default(DateTime);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }

            return retorno;
        }

        public static DateTime ObterStringParaData(this DataRow linha, string nomeCampo)
        {
            DateTime retorno;
            try
            {
                // DateTime.Parse without a format uses the current thread culture, so the same
                // text can give different dates on different machines.
                retorno = (!linha.IsNull(nomeCampo)) ? DateTime.Parse(linha.Field<string>(nomeCampo)) : default(DateTime);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao converter o campo {0} - {1}", nomeCampo, ex.ToString()));
            }

            return retorno;
        }

        public static bool ColunaExiste(this DataRow linha, string nomeColuna)
        {
            // Checks the owning table's schema, so the answer is the same for every row of that
            // table.
            return linha.Table.Columns.Contains(nomeColuna);
        }

        /// <summary>
        /// Looks up a code in the item list produced by a TableAdapterDomain subclass, matching
        /// first by numeric ID and then by normalized description; a miss or any error returns
        /// retornoPadrao.
        /// </summary>
        public static int ObterValorDeEnum<T, TEnum>(this DataRow dataRow, string fieldName, int retornoPadrao = -1)
            where T : TableAdapterDomain<TEnum>, new()
            where TEnum : Enum
        {
            try
            {
                var type = typeof(T);
                var instance = Activator.CreateInstance(type);

                var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // The list provider is found by shape alone: the first instance method, public or
                // not, that returns List<TableAdapter>, takes no parameters and carries no
                // attributes.
                var method = methods.FirstOrDefault(m => m.ReturnType == typeof(System.Collections.Generic.List<TableAdapter>) && m.GetParameters().Length == 0 && !m.CustomAttributes.Any());

                if (method != null)
                {
                    var lista = (method.Invoke(instance, null) as System.Collections.Generic.List<TableAdapter>).OfType<T>().ToList();
                    var campoString = dataRow.Field<string>(fieldName);

                    // Numeric text is matched only by ID, never by description; "3" returns 3 only
                    // if some item has ID 3.
                    if (int.TryParse(campoString, out int campoInt))
                    {
                        var itemPorId = lista.Where(x => x.ID.To<int>() == campoInt).FirstOrDefault();
                        return itemPorId != null ? itemPorId.ID.To<int>() : retornoPadrao;
                    }
                    else
                    {
                        // Both sides are stripped of symbols and accents, upper-cased and trimmed,
                        // so "Sao Paulo " can match a description "SÃO PAULO".
                        var itemPorDescricao = lista.Where(x => x.Description.NoSimbols().RemoverAcentos().SafeToUpper().SafeTrim() == campoString.NoSimbols().RemoverAcentos().SafeToUpper().SafeTrim()).FirstOrDefault();
                        return itemPorDescricao != null ? itemPorDescricao.ID.To<int>() : retornoPadrao;
                    }
                }

                return retornoPadrao;
            }
            catch
            {
                return retornoPadrao;
            }
        }

        /// <summary>
        /// Resolves the text of a column into an enum's integer value by name, then by number, then
        /// by Description attribute; blank text, no match or any error returns retornoPadrao.
        /// </summary>
        public static int ObterValorDeEnum<TEnum>(this DataRow dataRow, string fieldName, int retornoPadrao = -1)
            where TEnum : struct, Enum
        {
            try
            {
                var valor = dataRow.Field<string>(fieldName);

                if (string.IsNullOrWhiteSpace(valor))
                {
                    return retornoPadrao;
                }

                // The numeric check comes first because Enum.TryParse also accepts digit strings,
                // even ones with no defined member.
                if (!int.TryParse(valor, out _) && Enum.TryParse(valor, true, out TEnum enumValue))
                {
                    return Convert.ToInt32(enumValue);
                }

                // Numeric text counts only if the enum defines it: with members 1 and 2, "2"
                // returns 2, while "5" falls through to the description search.
                if (int.TryParse(valor, out int intValue) && Enum.IsDefined(typeof(TEnum), intValue))
                {
                    return intValue;
                }

                var campos = typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static);
                foreach (var campo in campos)
                {
                    var atributo = campo.GetCustomAttribute<DescriptionAttribute>();
                    // The comparison ignores case after symbols and accents are removed on both
                    // sides.
                    if (atributo != null &&
                        atributo.Description.NoSimbols().RemoverAcentos().Equals(valor.NoSimbols().RemoverAcentos(), StringComparison.OrdinalIgnoreCase))
                    {
                        return Convert.ToInt32(campo.GetValue(null));
                    }
                }

                return retornoPadrao;
            }
            catch
            {
                return retornoPadrao;
            }
        }
    }
}
