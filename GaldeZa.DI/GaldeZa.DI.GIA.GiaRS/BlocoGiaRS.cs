using System.Collections.Generic;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.Tipos.Log;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class BlocoGiaRS : IBlocoGia
    {
        /// <summary>
        /// The logger is keyed to Bloco, not to this class.
        /// </summary>
        readonly ILog log = LogFactory.GetLog<Bloco>();
        private readonly IParametroGiaRS _parametroGiaRs;

        public BlocoGiaRS(IParametroGiaRS parametroGiaRs)
        {
            _parametroGiaRs = parametroGiaRs;
            // Registros has a public setter; replacing the list after construction discards the
            // master record built by AddAnexos.
            Registros = new List<IRegistroGia>();
            AddAnexos();
        }

        public void AppendBlock(IStringBuilder stringBuilder)
        {
            log.Info("Inicio da geração do bloco");

            foreach (IRegistroGia registro in Registros)
                registro.Append(stringBuilder);

            log.Info("Fim da geração do bloco");
        }

        public IList<IRegistroGia> Registros { get; set; }

        private void AddAnexos()
        {
            var anexo = new RegistroMestreGiaRs(_parametroGiaRs, new List<IRegistroMovimentoGia>()
            {
                new RegistroContribuinte(_parametroGiaRs, new List<IRegistroMovimentoGia>()
                {
                    new RegistroObservacoes(_parametroGiaRs, new List<IRegistroMovimentoGia>())
                }),
                new AnexoI(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoII(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoIII(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoIIIa(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoIV(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoV(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVa(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVb(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVI(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVII(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVIIa(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVIIb(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoVIII(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoIX(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoX(_parametroGiaRs, new List<IRegistroMovimentoGia>()),
                new AnexoXIV(_parametroGiaRs), 
                new AnexoXV(_parametroGiaRs)
            });
            Registros.Add(anexo);
        }
    }
}
