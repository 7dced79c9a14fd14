/*
 * Writes a 0600 line for each cost center in the store and does not read the caller's key
 * arguments. Each pass sets the shared date, code and name fields and then calls AppendLine.
 */
using GaldeZa.DI.EFDContribuicoes.Store;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Models;
using GaldeZa.Tipos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco0
{
    public class Registro0600 : Registro
    {
        readonly IContribStore _storeContrib;
        private readonly NumericoData _dataAlteracao = new NumericoData("DT_ALT");
        private readonly Alpha _codigo = new Alpha("COD_CCUS", 60);
        private readonly Alpha _nome = new Alpha("CCUS", 60);

        public Registro0600(IContribStore storeContrib) : base("0600")
        {
            _storeContrib = storeContrib;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_dataAlteracao);
            AddField(_codigo);
            AddField(_nome);
        }
        
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var item in _storeContrib.CentroCustos)
            {
                // DT_ALT is the store's DataInicio for every cost center, not a date taken from
                // the individual item.
                _dataAlteracao.Value = _storeContrib.DataInicio;
                _codigo.Value = item.Codigo;
                _nome.Value = item.Nome.NoAccents();
                AppendLine(stringBuilder);
            }
        }
    }
}
