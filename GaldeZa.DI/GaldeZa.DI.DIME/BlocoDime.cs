/*
 * Builds the DIME block's record list once, at construction. Registro20 wraps the movement records
 * 21 to 84. Registros 90 and 94 follow only for a closing-of-activities declaration, and Registros
 * 98 and 99, which also receive the file, come last. AppendBlock then writes the records in list
 * order.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIME.Settings;
using GaldeZa.DI.DIME.Settings.Enuns;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos.Log;

namespace GaldeZa.DI.DIME
{
    public class BlocoDime : IBlocoDime
    {
        private readonly IArquivo _arquivo;
        private readonly IDimeStore _dimeStore;
        /// <summary>
        /// The declaration type is read once from the store, so later changes to the store do not
        /// change the record list.
        /// </summary>
        private readonly TipoDeclaracaoDimeEnum tipoDeclaracaoDimeEnum;

        /// <summary>
        /// The logger is obtained for the Bloco type, not BlocoDime.
        /// </summary>
        private readonly ILog _log = LogFactory.GetLog<Bloco>();

        public BlocoDime(IDimeStore dimeStore, IArquivo arquivo)
        {
            _dimeStore = dimeStore;
            _arquivo = arquivo;
            Registros = new List<IRegistroDime>();
            tipoDeclaracaoDimeEnum = dimeStore.TipoDeclaracaoEnum;
            AddRecords();
        }

        private void AddRecords()
        {
            // This list order is the order in which the child records are handed to Registro20.
            var registro20 = new Registro20(_dimeStore,
                new List<IRegistroMovimentoDime>
                {
                    new Registro21(_dimeStore),
                    new Registro22(_dimeStore),
                    new Registro23(_dimeStore),
                    new Registro24(_dimeStore),
                    new Registro25(_dimeStore),
                    new Registro26(_dimeStore),
                    new Registro30(_dimeStore),
                    new Registro31(_dimeStore),
                    new Registro32(_dimeStore),
                    new Registro33(_dimeStore),
                    new Registro35(_dimeStore),
                    new Registro36(_dimeStore),
                    new Registro37(_dimeStore),
                    new Registro46(_dimeStore),
                    new Registro47(_dimeStore),
                    new Registro48(_dimeStore),
                    new Registro49(_dimeStore),
                    new Registro50(_dimeStore),
                    new Registro80(_dimeStore), 
                    new Registro81(_dimeStore), 
                    new Registro82(_dimeStore),
                    new Registro83(_dimeStore),
                    new Registro84(_dimeStore)
                }
            );
            Registros.Add(registro20);
            // Records 90 and 94 are added only for EncerramentoAtividades, with 90 before 94.
            if (tipoDeclaracaoDimeEnum == TipoDeclaracaoDimeEnum.EncerramentoAtividades)
            {
                Registros.Add(new Registro90(_dimeStore));
            }
            if (tipoDeclaracaoDimeEnum == TipoDeclaracaoDimeEnum.EncerramentoAtividades)
            {
                Registros.Add(new Registro94(_dimeStore));
            }


            // Records 98 and 99 go last and are the only ones given the file object.
            Registros.Add(new Registro98(_dimeStore, _arquivo));
            Registros.Add(new Registro99(_dimeStore, _arquivo));
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            _log.Info("Inicio da geração do bloco");
            // Each record appends in its list position, so list order is output order.
            foreach (var register in Registros) register.Append(stringBuilder);
            _log.Info("Fim da geração do bloco");
        }

        /// <summary>
        /// The setter is public, so replacing or editing this list after construction changes what
        /// AppendBlock writes.
        /// </summary>
        public IList<IRegistroDime> Registros { get; set; }
    }
}
