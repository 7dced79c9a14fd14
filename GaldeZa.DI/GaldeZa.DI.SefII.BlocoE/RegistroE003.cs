/*
 * Writes a fixed set of seven lines that takes nothing from the parent key or any store data. Each
 * row of an inline table is copied into four reused field objects, and then one line is emitted.
 * The constructor registers the fields in a fixed order, and every emitted line follows that
 * order. RegistroFilhos is exposed but not read here.
 */
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.SefII.BlocoE
{
    public class RegistroE003 : Registro, IRegistroMovimentoPai
    {

        private readonly Alpha _ufRegistro = new Alpha("UF_REGISTRO", 2);
        private readonly Alpha _linhaNome = new Alpha("LINHA_NOME", 4);
        private readonly NumericoCodigoIdentificacao _campoInicial = new NumericoCodigoIdentificacao("CAMPOINICIAL", 2, true);
        private readonly Numerico _quantidadeCampos = new Numerico("QUANTIDADECAMPOS", 1, true, scale: 0);

        public RegistroE003() : base("E003")
        {
            AddField();
        }

        private void AddField()
        {
            AddField(_ufRegistro);
            AddField(_linhaNome);
            AddField(_campoInicial);
            AddField(_quantidadeCampos);
        }

        /// <summary>
        /// Because the table is fixed, every call writes the same seven lines in table order,
        /// whatever chaveRegistroSuperior holds.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Each row gives the state code, a record name, a starting field number and a field
            // count. For example, the first row yields "PE", "E025", 16 and 2.
            var linhas = new[]
            {
                new { Uf = "PE", linha = "E025", campoInical = 16, quantidadeCampos = 2 },
                new { Uf = "PE", linha = "E055", campoInical = 9, quantidadeCampos = 1 },
                new { Uf = "PE", linha = "E065", campoInical = 10, quantidadeCampos = 1 },
                new { Uf = "PE", linha = "E085", campoInical = 6, quantidadeCampos = 1 },
                new { Uf = "PE", linha = "E105", campoInical = 11, quantidadeCampos = 1 },
                new { Uf = "PE", linha = "E310", campoInical = 10, quantidadeCampos = 1 },
                new { Uf = "PE", linha = "E350", campoInical = 10, quantidadeCampos = 1 }
            };

            foreach (var linha in linhas)
            {
                _ufRegistro.Value = linha.Uf;
                _linhaNome.Value = linha.linha;
                _campoInicial.Value = linha.campoInical;
                _quantidadeCampos.Value = linha.quantidadeCampos;
                AppendLine(stringBuilder);
            }
        }

        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
