/*
 * Writes one record 21 line per movement it receives, with the movement's participant as the
 * intermediary. AddFields sets the order of the columns. Append fills the fields, moves the
 * repository's NumeroDaLinha counter up by one and writes the line with AppendLine, so the counter
 * stays in step with the lines written.
 */
using System.Collections.Generic;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    /// <summary>Registro 21 da DES do Rio de Janeiro: o intermediário do serviço do RPS (registro 20) que o precede.</summary>
    public partial class RegistroTipo21
    {
        private readonly NumericoDes _tipoCpfOuCnpj = new NumericoDes("TipoCpfOuCnpj", 1, true, true, 0);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);
        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 15, true, true, 0);
        private readonly AlphaDes _nomeRazaoSocialIntermediario = new AlphaDes("NomeRazaoSocialIntermediario", 115);

        /// <summary>
        /// The order of the AddField calls is the order of the columns in each line. Reordering
        /// them changes the file layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_inscricaoMunicipal);
            AddField(_nomeRazaoSocialIntermediario);
        }

        /// <summary>Uma linha por movimento recebido, com o participante dele como intermediário.</summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // A null list writes no lines.
            foreach (var mov in movimentos ?? new List<Movimento>())
            {
                // A movement without a participant gets an empty Participante, so the line is
                // still written, with its fields taken from that empty object.
                var intermediario = mov.Participante ?? new Participante();
                _desRioJaneiroRjRepository.NumeroDaLinha++;
                // The type is 1 when the CNPJ is empty, so the CPF is used, and 2 when a CNPJ
                // exists. The next line uses the same test to pick which document goes out.
                _tipoCpfOuCnpj.Value = string.IsNullOrEmpty(intermediario.Cnpj) ? 1 : 2;
                _cpfOuCnpj.Value = string.IsNullOrEmpty(intermediario.Cnpj) ? intermediario.Cpf.NoSimbols() : intermediario.Cnpj.NoSimbols();
                _inscricaoMunicipal.Value = intermediario.Im.NoSimbols();
                _nomeRazaoSocialIntermediario.Value = intermediario.Nome.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
