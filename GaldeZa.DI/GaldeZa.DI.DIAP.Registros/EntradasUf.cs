/*
 * Writes the entradas-by-state record of the DIAP file. Whatever list is passed, Append sets the
 * UF to an empty string and all six values to zero, then writes exactly one line. The output
 * therefore does not depend on the movements.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIAP.Settings;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DIAP.Registros
{
    public class EntradasUf : RegistroDiap , IRegistroMovimentoDiap
    {
        private readonly AlphaGiaSp _uf = new AlphaGiaSp("Uf", 2, false);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("Valor Contabil", 15, true,true);
        private readonly NumericoGiaSp _baseCalculo = new NumericoGiaSp("Base Calculo", 15, true, true);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("Valor Outras", 15, true, true);
        private readonly NumericoGiaSp _valorDemaisValores = new NumericoGiaSp("Valor de demais valores", 15, true, true);
        private readonly NumericoGiaSp _valorPetroleo = new NumericoGiaSp("Valor de Petróleo + Energia", 15, true, true);
        private readonly NumericoGiaSp _valorOutrosProdutos = new NumericoGiaSp("Valor de Outros Produtos", 15, true, true);

        private List<Movimento> _movimentos;
        public EntradasUf() : base("DIAPUE")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField(_uf);
            AddField(_valorContabil);
            AddField(_baseCalculo);
            AddField(_valorOutras);
            AddField(_valorDemaisValores);
            AddField(_valorPetroleo);
            AddField(_valorOutrosProdutos);
        }

        /// <summary>
        /// Resetting every field before the single AppendLine makes the line identical on each
        /// call, even though the same field objects are reused across calls.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            this._uf.Value = string.Empty;
            this._valorContabil.Value = 0m;
            this._baseCalculo.Value = 0m;
            this._valorOutras.Value = 0m;
            this._valorDemaisValores.Value = 0m;
            this._valorPetroleo.Value = 0m;
            this._valorOutrosProdutos.Value = 0m;

            AppendLine(stringBuilder);
        }

        /// <summary>
        /// Stores the list and delegates. The override writes the same line whether the list is
        /// empty, null or full.
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            _movimentos = movimentos;
            Append(stringBuilder);
        }
    }
}
