/*
 * Writes the 0001 line through the base's AppendLineIndicadorMovimento with 0. It then appends the
 * children 0035, 0100, 0110, 0120, 0140, 0500 and 0600 in the order the constructor added them.
 */
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    internal class Registro0001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        /// <summary>
        /// Every child receives the same store; Append itself never reads _storeContrib.
        /// </summary>
        public Registro0001(IContribStore storeContrib) : base("0001")
        {
            _storeContrib = storeContrib;
            AddRecord(new Registro0035(storeContrib));
            AddRecord(new Registro0100(storeContrib));
            AddRecord(new Registro0110(storeContrib));
            AddRecord(new Registro0120(storeContrib));
            AddRecord(new Registro0140(storeContrib));
            AddRecord(new Registro0500(storeContrib));
            AddRecord(new Registro0600(storeContrib));
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLineIndicadorMovimento(stringBuilder, 0);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
