/*
 * Fills a text template by replacing each {name} token with the value stored under that name in
 * the given dictionary, and returns the filled text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GaldeZa.DI.Modelo21_22
{
    public class StringTamplate
    {
        private string _template;
        private Dictionary<string, string> _campos;

        public StringTamplate(Dictionary<string, string> campos, string assuntoPersonalizado)
        {
            _campos = campos;
            _template = assuntoPersonalizado;
        }

        public string ObterAssunto()
        {
            var erroParametros = "";
            try
            {
                // The lazy match stops at the first closing brace and may span line breaks.
                Regex regexIsTextWithParam = new Regex("{(.|\n)+?}");
                string textFilter = _template;

                var items = regexIsTextWithParam.Matches(textFilter);

                foreach (var item in items)
                {
                    // This message is set before the lookup, so when a key is missing the
                    // exception is rethrown wrapped with a message naming the token.
                    erroParametros = "A variavel " + item.ToString() + " não faz parte do dicionário da Nota Fiscal.";
                    string v = item.ToString().Replace("}", string.Empty).Replace("{", string.Empty);
                    // Replace swaps every occurrence of the token and rewrites _template itself.
                    // For example, "Nota {numero}" with numero set to "12" gives "Nota 12", and a
                    // null value becomes an empty string.
                    _template = _template.Replace(item.ToString(), (_campos[v] ?? string.Empty).ToString());
                }
                return _template;
            }
            catch (Exception ex)
            {
                throw new Exception(erroParametros, ex);
            }
        }
    }
}
