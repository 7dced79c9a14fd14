/*
 * Fills a text template by replacing each {key} placeholder with the value stored under that key
 * in a dictionary. GetString rewrites the stored template in place and returns it. Validate first
 * checks that every brace placeholder has a dictionary key and then runs GetString, so after a
 * successful Validate the instance holds the filled text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace GaldeZa.DI.Template
{
    public class StringTemplate
    {
        private readonly Dictionary<string, string> _fields;
        private string _template;

        public StringTemplate(Dictionary<string, string> pFields, string pTemplate)
        {
            _fields = pFields;
            _template = pTemplate;
        }

        public string GetString()
        {
            var msgErro = string.Empty;
            try
            {
                // The second alternative matches whole style blocks so their CSS braces are not
                // read as placeholders; since . excludes newlines here, only single-line brace
                // pairs and style blocks are matched.
                var newRegex = new Regex(@"{(.*?)}|<style.*?>.*?</style>");
                var template = _template;

                foreach (var item in newRegex.Matches(template))
                {
                    // Set before each lookup, so if an exception is thrown the message names the
                    // match being processed at that moment.
                    msgErro = "A variavel " + item + " não faz parte do dicionário da Nota Fiscal.";
                    var key = item.ToString().Replace("}", string.Empty).Replace("{", string.Empty);

                    if (_fields.TryGetValue(key, out string tmp))
                    {
                        // A null dictionary value becomes an empty string; a key that is not found
                        // leaves the placeholder unchanged instead of failing.
                        _template = _template.Replace(item.ToString(), tmp?.ToString() ?? string.Empty);
                    }
                }
                return _template;
            }
            catch (Exception ex)
            {
                throw new Exception(msgErro, ex);
            }
        }

        public void Validate()
        {
            try
            {
                foreach (Match item in new Regex(@"{(.*?)}|<style.*?>.*?</style>").Matches(_template))
                {
                    // Groups[1] succeeds only for the brace alternative, so style blocks are
                    // skipped; the first missing key stops the loop.
                    if (item.Groups[1].Success && !_fields.ContainsKey(item.Groups[1].Value))
                        throw new KeyNotFoundException(item.Value);
                }
                // Runs the substitution after the check passes, so the stored template is
                // rewritten as a side effect of validation.
                GetString();
            }
            catch (KeyNotFoundException)
            {
                throw new Exception("Não foi encontrado o campo informado");
            }
        }
    }
}
