/*
 * Writes one A010 line for each establishment that has movements with the block A models, carrying
 * that establishment's CNPJ. After each line it hands the establishment to every child record, so
 * their lines nest under it.
 */
using System;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.EFDContribuicoes.BlocoA
{
    public class RegistroA010 : Registro
    {
        private readonly IContribStore _storeContrib;
        /// <summary>
        /// This is the only field, and its Value is overwritten for each establishment just before
        /// that establishment's line.
        /// </summary>
        private readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("CNPJ", 14, true);

        public RegistroA010(IContribStore storeContrib) : base("A010")
        {
            _storeContrib = storeContrib;
            AddiFields();
        }

        private void AddiFields()
        {
            AddField(_cnpj);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Distinct Entidade codes of block A movements; an establishment whose code is not
            // among them gets no line.
            var codigosDosEstabelcimentos = _storeContrib.Movimentos.SomenteModelos(BlocoA.modelos).GroupBy(c => c.Entidade).Select(x => x.Key).ToArray();

            // Establishments are sorted by Codigo, so their output order does not depend on the
            // order in the store.
            foreach (var estabelcimento in _storeContrib.Estabelecimentos.Where(x => codigosDosEstabelcimentos.Contains(x.Codigo)).OrderBy(x => x.Codigo).ToList())
            {
                _cnpj.Value = _storeContrib.ObterCnpjDaEntidade(estabelcimento.Cnpj);
                
                AppendLine(stringBuilder);
                
                foreach (var registro in Registros)
                {
                    // The establishment becomes the chaveRegistroSuperior key the children
                    // receive.
                    registro.Append(stringBuilder, estabelcimento);
                }
            }
        }
    }
}
