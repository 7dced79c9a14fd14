/*
 * Writes one record 31 line for each distinct export registration number declared in the
 * parameters, and writes nothing under the SimplesSt regime.
 */
namespace GaldeZa.DI.GIA.GiaSP
{
    using System.Collections.Generic;
    using System.Linq;
    using GaldeZa.DI.GIA.Campos;
    using GaldeZa.DI.Sped;
    using GaldeZa.DI.Sped.Extentions;
    using TaxOne.Tipos;

    public class CR31_RegistroDeExportacao : RegistroGiaSp, IRegistroMovimentoGia
    {
        private readonly IParametroGiaSP _parametroGiaSp;
        private readonly NumericoGiaSp _registroExportacao = new NumericoGiaSp("RE", 15, true, true);
        private List<Movimento> _movimentos;

        public CR31_RegistroDeExportacao(IParametroGiaSP parametroGiaSp) : base("31")
        {
            _parametroGiaSp = parametroGiaSp;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_registroExportacao);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            if (_parametroGiaSp.RegimeTributarioId == RegimeTributarioGiaSpEnum.SimplesSt)
                return;
            
            // Null or empty numbers are dropped and repeats collapse into one group, sorted by
            // number; for example, the numbers A, A, empty and B give two lines, A then B. Each
            // number passes through NoSimbols before it is set on the field.
            foreach (var grupo in _parametroGiaSp.DeclaracaoExportacaos.Where(c => !string.IsNullOrEmpty(c.NumeroRegistro)).GroupBy(c => c.NumeroRegistro).OrderBy(c => c.Key))
            {
                _registroExportacao.Value = grupo.Key.NoSimbols();

                AppendLine(stringBuilder);
            }
        }

        /// <summary>
        /// This is the entry point used by the parent record; it stores the list and delegates to
        /// the one-argument Append.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
