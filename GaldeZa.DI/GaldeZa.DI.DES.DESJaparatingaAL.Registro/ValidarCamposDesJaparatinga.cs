/*
 * Checks a service note and a business-partner record before export, and returns their problems as
 * one string with one message per line. An empty string means every check passed. A null argument
 * short-circuits with a single message and skips every other check. Each message goes through Add,
 * which puts a line break only between messages, so the result has no blank lines. OnlyNumbers
 * strips punctuation first, so document and CEP lengths are counted in digits only.
 */
using System.Text;
using System.Linq;

namespace GaldeZa.DI.DES.DESJaparatingaAL.Registro
{
    public static class ValidarCamposDesJaparatinga
    {
        public static string ValidadorServicoTomado(DesJaparatingaDocumentoMarket servicoTomado)
        {
            var sb = new StringBuilder();

            // A null note returns at once, so the caller never gets a mixed message list for it.
            if (servicoTomado == null)
                return "Serviço tomado está nulo.";

            // Zero and negative note numbers are both rejected.
            if (servicoTomado.NumeroNotaFiscal <= 0)
                Add(sb, "Número da nota fiscal é obrigatório.");

            if (string.IsNullOrWhiteSpace(servicoTomado.SerieNota))
                Add(sb, "Série da nota é obrigatória.");

            // An unset DateTime (DateTime.MinValue) counts as a missing date.
            if (servicoTomado.DataEmissao == default)
                Add(sb, "Data de emissão é obrigatória.");

            if (string.IsNullOrWhiteSpace(servicoTomado.EstruturaServico))
                Add(sb, "Estrutura do serviço (campo 4) é obrigatória.");

            // Only negative totals fail; zero is accepted for all four amounts.
            if (servicoTomado.ValorTotalServicos < 0)
                Add(sb, "Valor total dos serviços não pode ser negativo.");

            if (servicoTomado.ValorTotalDescontos < 0)
                Add(sb, "Valor total dos descontos não pode ser negativo.");

            if (servicoTomado.ValorTotalRetencoes < 0)
                Add(sb, "Valor total das retenções não pode ser negativo.");

            if (servicoTomado.ValorTotalDeducoes < 0)
                Add(sb, "Valor total das deduções não pode ser negativo.");

                // Both a null list and an empty list are rejected.
                if (servicoTomado.TomadoresServico == null || servicoTomado.TomadoresServico.Count == 0)
                    Add(sb, "Prestador/Tomador do serviço é obrigatório (TomadoresServico vazio).");

            return sb.ToString().Trim();
        }

        public static string ValidadorPrestador(DesJaparatingaRegistroCadastroPN prestador)
        {
            var sb = new StringBuilder();

            if (prestador == null)
                return "Prestador está nulo.";

            // A null or blank TipoRegistro becomes "", which matches neither branch below, so no
            // CPF or CNPJ check runs for it; " j " normalises to "J".
            var tipo = (prestador.TipoRegistro ?? "").Trim().ToUpperInvariant();
            var cnpj = OnlyNumbers(prestador.Cnpj);
            var cpf = OnlyNumbers(prestador.Cpf);

            // ----------------------------
            // PJ / PF (obrigatórios)
            // ----------------------------
            if (tipo == "J")
            {
                // Formatted input with dots, slash and dash passes once it is reduced to 14
                // digits, while fourteen zeros fail even though the length is right.
                if (cnpj.Length != 14 || cnpj.All(c => c == '0'))
                    Add(sb, "PJ: CNPJ é obrigatório no Cadastro Parceiro de Negócio (14 dígitos).");
            }
            else if (tipo == "F")
            {
                if (cpf.Length != 11 || cpf.All(c => c == '0'))
                    Add(sb, "PF: CPF é obrigatório (11 dígitos) no Cadastro Parceiro de Negócio.");
            }

            // ----------------------------
            // Nome/Razão
            // ----------------------------
            if (string.IsNullOrWhiteSpace(prestador.RazaoSocialPN))
                Add(sb, "Nome/Razão social é obrigatório no Cadastro Parceiro de Negócio.");

            // ----------------------------
            // Telefone
            // ----------------------------
            if (string.IsNullOrWhiteSpace(prestador.NumeroTelefone))
                Add(sb, "Número do telefone é obrigatório no Cadastro Parceiro de Negócio.");

            // ----------------------------
            // Endereço
            // ----------------------------
            if (prestador.TipoEndereco != 4 && prestador.TipoEndereco != 5)
                Add(sb, "TipoEndereco é obrigatório (4 residencial / 5 comercial) no Cadastro Parceiro de Negócio.");

            // Only the digit count matters, so a CEP written with a hyphen passes, and seven or
            // nine digits fail.
            if (OnlyNumbers(prestador.Cep).Length != 8)
                Add(sb, "CEP é obrigatório (8 dígitos) no Cadastro Parceiro de Negócio.");

            // Uf is trimmed before the length test, so " SC " passes and "S" fails.
            if (string.IsNullOrWhiteSpace(prestador.Uf) || prestador.Uf.Trim().Length != 2)
                Add(sb, "UF é obrigatória (2 caracteres) no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.Municipio))
                Add(sb, "Município é obrigatório no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.Bairro))
                Add(sb, "Bairro é obrigatório no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.CodigoTipoLogradouro))
                Add(sb, "CódigoTipoLogradouro é obrigatório no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.Logradouro))
                Add(sb, "Logradouro é obrigatório no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.NumeroLogradouro))
                Add(sb, "Número do logradouro é obrigatório (use 'S/N' se não tiver) no Cadastro Parceiro de Negócio.");

            if (string.IsNullOrWhiteSpace(prestador.Email))
                Add(sb, "O Email é obrigatorio no Cadastro Parceiro de Negócio.");

            return sb.ToString().Trim();
        }

        /// <summary>
        /// A separator is added only when something is already in the builder, so the first message
        /// starts the text with no leading newline.
        /// </summary>
        private static void Add(StringBuilder sb, string msg)
        {
            if (sb.Length > 0) sb.AppendLine();
            sb.Append(msg);
        }

        /// <summary>
        /// Null or empty input returns "", so callers can read .Length without a null check;
        /// char.IsDigit also keeps non-ASCII Unicode decimal digits.
        /// </summary>
        private static string OnlyNumbers(string s)
        {
            if (string.IsNullOrEmpty(s)) return "";
            return new string(s.Where(char.IsDigit).ToArray());
        }
    }
}
