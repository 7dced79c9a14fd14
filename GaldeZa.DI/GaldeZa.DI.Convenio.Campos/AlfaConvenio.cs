using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.Convenio.Campos
{
    public class AlfaConvenio : Campo
    {
        private readonly bool _isCpfCnpj;
        private readonly bool _alinharAEsquerda;

        public AlfaConvenio(string mame, short lentgh = 0, bool isMandatory = true, bool isFixed = true, short scale = 0, bool isCpfCnpj = false, bool alinharAEsquerda = false)
        {
            _isCpfCnpj = isCpfCnpj;
            _alinharAEsquerda = alinharAEsquerda;

            Name = mame;
            Length = lentgh;
            IsMandatory = isMandatory;
            IsFixed = isFixed;
            Scale = scale;
        }

        /// <param name="fillRight">preenche à direita as posições em branco</param>
        /// <param name="notRemoveSimbol">mantém os símbolos do CPF/CNPJ</param>
        public AlfaConvenio(string mame, short lentgh, bool fillRight, bool notRemoveSimbol)
            : this(mame, lentgh, isCpfCnpj: !notRemoveSimbol, alinharAEsquerda: !fillRight)
        {
        }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            try
            {
                // A null Value is replaced in the field itself, not just for this call.
                if (Value == null)
                {
                    Value = string.Empty;
                }

                var chars = new List<char>();
                // Code points 0 to 29 are stripped from every value, while 30 and 31 are kept.
                foreach (var item in Enumerable.Range(0, 30))
                {
                    chars.Add(System.Convert.ToChar(item));
                }

                // For CPF/CNPJ the punctuation is stripped too, so a formatted number loses its
                // dots, slash and hyphen.
                if (_isCpfCnpj)
                {
                    chars.Add('.');
                    chars.Add('/');
                    chars.Add('-');
                }

                var valueToProcess = Value.ToString().RemoveCharacter(new string(chars.ToArray()));

                if (_alinharAEsquerda)
                {
                    // os prefeitos ainda querem que preencha da esquerda para direita as posições deixadas em branco
                    return valueToProcess.MaxLength((int)Length).PadLeft((int)Length, ' ').Replace("_", " ");
                }

                // The value is cut to Length and padded with spaces, then underscores become
                // spaces. Example: Length 5 and "A_B" give "A B  ".
                return valueToProcess.MaxLength((int)Length).PadRight((int)Length, ' ').Replace("_", " ");
            }
            catch (System.Exception ex)
            {
                // Wraps any failure with the field name so the broken field can be found.
                throw new System.Exception($"Erro no campo {Name} {ex}");
            }
        }
    }
}
