/*
 * Opens block 0: writes its opening line marked as having data, then lets each child record append
 * its own lines from the shared contributor store.
 */
using GaldeZa.DI.PisCofins.Bloco1;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.PisCofins.Bloco0
{
    class Registro0001 : RegistroAbertura
    {
        private readonly IContribStore _storeContrib;

        public Registro0001(IContribStore storeContrib) : base("0001")
        {
            _storeContrib = storeContrib;

            // Each child receives the same store instance and is built once, at construction, not
            // on each Append.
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
            // The opening line is written with the has-data indicator before any child line.
            AppendLineIndicadorMovimento(stringBuilder, IndicadorMovimientoEnum.BlocoComDados);

            foreach (var registro in Registros)
            {
                registro.Append(stringBuilder);
            }
        }
    }
}
