/*
 * Assembles the GIAPR output file and supplies the code-list filters its records use. GiaArquivoPR
 * requires a store, builds one block holding the header record followed by the GIA ICMS record,
 * and attaches the store to each of them through AddRecord. CreateFile loads the movements into
 * that store, sets the extension to prf and then defers to the base Arquivo writer, so movements
 * are loaded only when a file is created. GiaExtentionsPR holds fixed arrays of four-character
 * code strings and extension methods that filter movement sequences by them through
 * SomenteComCfops and SomenteSemCfops.
 */
using System;
using GaldeZa.Tipos;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaPR
{
    public class GiaArquivoPR : Arquivo
    {
        #region Fields

        /// <summary>
        /// Store shared by the file and by every record in its block; it is assigned once in the
        /// constructor and is not null after construction.
        /// </summary>
        private readonly IStoreGiaPR _parametroGiaPr;

        #endregion

        #region Constructors

        public GiaArquivoPR(IStoreGiaPR parametro): base("GIAPR",true)
        {
            // The null check comes before AddRecords because that method hands this store to every
            // record it creates.
            if (parametro == null)
            {
                throw new ArgumentNullException("parametro", "Parâmetro não pode ser nulo");
            }

            _parametroGiaPr = parametro;
            AddRecords();
        }

        #endregion

        #region Methods

        private void AddRecords()
        {
            // The block starts with an empty list that AddRecord appends to, so the records are
            // kept in the order added, with the header before GiaICMSPR.
            var blocoRegistrosGiaPr = new Bloco { Registros = new System.Collections.Generic.List<IRegistro>() };
            blocoRegistrosGiaPr.AddRecord(_parametroGiaPr, new CabecalhoGiaICMSPR());
            blocoRegistrosGiaPr.AddRecord(_parametroGiaPr, new GiaICMSPR());

            AddBloco(blocoRegistrosGiaPr);
        }

        public override string CreateFile(string pPath, string cnpj)
        {
            // LoadMovimento runs on every CreateFile call and before the base writes the block, so
            // the records see the movements loaded for this call.
            _parametroGiaPr.LoadMovimento();
            // Ext is assigned before delegating, so it already holds "prf" when the base
            // CreateFile runs.
            Ext = "prf";
            var result =  base.CreateFile(pPath,cnpj);
            return result;
        }

        #endregion
    }

    public static class GiaExtentionsPR
    {
        #region Blocos Methods Extentions

        /// <summary>
        /// Replaces the list when IsEmpty reports it empty, then gives the record its store before
        /// it enters the block, so every record added here carries the store passed in.
        /// </summary>
        public static void AddRecord(this Bloco bloco, IStoreGiaPR storeGiaPr, IRegistroGiaPR registroGiaPr)
        {
            if (bloco.Registros.IsEmpty())
            {
                bloco.Registros = new System.Collections.Generic.List<IRegistro>();
            }

            registroGiaPr.ParametroGiaPR = storeGiaPr;
            bloco.Registros.Add(registroGiaPr);
        }

        #endregion

        #region MovimentoExtentions

        /// <summary>
        /// Each array is a fixed list of four-character code strings used by one filter method
        /// below; the two NenhumDosCfopsAcima methods additionally combine several of them into an
        /// exclusion list.
        /// </summary>
        private static readonly string[] entradaAquisicaoServicoPrestado =
	    {
			"1101","1102","1111","1113","1116","1117","1118","1120","1121","1122","1124","1125",
			"1126","1151","1152","1154","1201","1202","1203","1204","1206","1208","1209","1351",
			"1352","1353","1354","1355","1356","1501","1503","1504","1651","1658","1660","1932",
	    };

		/// <summary>
		/// Repeats the previous list code for code, with a leading 2 in place of 1, so these two
		/// lists share no code.
		/// </summary>
		private static readonly string[] entradaAquisicaoServicoPrestadoOutrosEstados =
		{
			"2101","2102","2111","2113","2116","2117","2118","2120","2121","2122","2124","2125",
			"2126","2151","2152","2154","2201","2202","2203","2204","2206","2208","2209","2351",
			"2352","2353","2354","2355","2356","2501","2503","2504","2651","2658","2660","2932",
		};

		/// <summary>
		/// "3201" is in this list and also in entradaAtivoImobilizadoMaterialUsoConsumo, so both
		/// filters are given that code.
		/// </summary>
		private static readonly string[] entradaAquisicaoServicoExterior =
		{
			"3101","3102","3126","3127","3201","3202","3206","3211","3351","3352","3353","3354",
			"3355","3356","3503","3651","3930","3949",
		};

		/// <summary>
		/// Mixes codes with leading 1, 2 and 3 and overlaps neither of the first two lists.
		/// </summary>
		private static readonly string[] entradaAquisicaoServicoEstadoOutrosEstados =
		{
			"1401","1403","1406","1407","1408","1409","1410","1411","1414","1415","1652","1653",
			"1659","1661","1662","2401","2403","2406","2407","2408","2409","2410","2411","2414",
			"2415","2652","2653","2659","2661","2662","3652","3653",
		};

		private static readonly string[] entradaAtivoImobilizadoMaterialUsoConsumo =
		{
			"1551","1552","1553","1554","1555","1556","1557","2551","2552","2553","2554","2555","2556",
			"2557","3201","3257",
		};

		private static readonly string[] entradaAquisicaoServicoEnergiaEletrica =
		{
			"1153","1207","1251","1252","1253","1254","1255","1256","1257","2153","2207","2251",
			"2252","2253","2254","2255","2256","2257","3207","3251",
		};

		/// <summary>
		/// Only two codes, and this list is not part of the exclusion set built by
		/// EntradasNenhumDosCfopsAcima.
		/// </summary>
		private static readonly string[] entradaAquisicaoServicoPrestadoRICMS =
		{
			"1603","2603",
		};

		/// <summary>
		/// "1303" is also listed in outraEntradaMercadoriaNaoEspecificada.
		/// </summary>
		private static readonly string[] entradaAquisicaoServicoComunicacao =
		{
			"1205","1301","1302","1303","1304","1305","1306","2205","2301","2302","2303","2304",
			"2305","2306","3205","3301",
		};

		private static readonly string[] saidaAquisicaoServicoPrestado =
		{
			"5101","5102","5103","5104","5105","5106","5109","5110","5111","5112","5113","5114","5115","5116","5117","5118","5119","5120","5122","5123","5124","5125","5151","5152","5153","5155","5156","5201","5202","5205","5206","5207","5208","5209","5210","5251","5252","5253","5254","5255","5256","5257","5258","5301","5302","5303","5304","5305","5306","5307","5351","5352","5353","5354","5355","5356","5357","5359","5501","5502","5503","5651","5658","5660","5932",
		};

		/// <summary>
		/// Not a digit-for-digit mirror of the previous list: "6108" has no "5108" counterpart
		/// there.
		/// </summary>
		private static readonly string[] saidaAquisicaoServicoPrestadoOutrosEstados =
		{
			"6101","6102","6103","6104","6105","6106","6108","6109","6110","6111","6112","6113","6114","6115","6116","6117","6118","6119","6120","6122","6123","6124","6125","6151","6152","6153","6155","6156","6201","6202","6205","6206","6207","6208","6209","6210","6251","6252","6253","6254","6255","6256","6257","6258","6301","6302","6303","6304","6305","6306","6307","6351","6352","6353","6354","6355","6356","6357","6359","6501","6502","6503","6651","6658","6660","6932",
		};

		private static readonly string[] saidaAquisicaoServicoExterior =
		{
			"7101","7102","7105","7106","7127","7201","7202","7205","7206","7207","7210","7211","7251","7301","7358","7501","7651","7654","7930","7949",
		};

		private static readonly string[] saidaAquisicaoServicoEstadoOutrosEstados =
		{
			"5401","5402","5403","5405","5408","5409","5410","5411","5412","5413","5414","5415","5652","5653","5654","5655","5656","5657","5659","5661","5662","6401","6402","6403","6404","6408","6409","6410","6411","6412","6413","6414","6415","6652","6653","6654","6655","6656","6657","6659","6661","6662",
		};

		private static readonly string[] saidaAtivoImobilizadoMaterialUsoConsumo =
		{
			"5551","5552","5553","5554","5555","5556","5557","6551","6552","6553","6554","6555","6556","6557","7551","7553","7556",
		};

		/// <summary>
		/// Repeats codes from other arrays, such as "1303", "1407", "1253" and "1551", alongside
		/// codes like "1906" found in no other array; neither NenhumDosCfopsAcima method uses this
		/// list.
		/// </summary>
		private static readonly string[] outraEntradaMercadoriaNaoEspecificada =
		{
            "1303","2303","1407", "2407","1253","2253","1551","1552","2551","3551","1906","2906","1556","2556","1949","2949","2909","3949","2506","5924","5921","5949","6923","6924",
		};
		/// <summary>
		/// Each method from here on wraps one array in a call to SomenteComCfops, so changing what
		/// a method selects means editing its array.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<Movimento> OutraEntradaMercadoriaNaoEspecificada(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(outraEntradaMercadoriaNaoEspecificada);
        }

        public static System.Collections.Generic.IEnumerable<Movimento> EntradasMercadoriasAquisicaoServicoPrestado(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoPrestado);
        }

        /// <summary>
        /// TodasEntradas and TodasSaidas ignore the code lists entirely and defer to
        /// SomenteEntradas and SomenteSaidas.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> TodasEntradas(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteEntradas();
        }

        public static System.Collections.Generic.IEnumerable<Movimento> EntradaAquisicaoServicoPrestadoRICMS(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoPrestadoRICMS);
        }

        public static System.Collections.Generic.IEnumerable<Movimento> EntradasMercadoriasAquisicaoServicoPrestadoOutrosEstados(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoPrestadoOutrosEstados);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> EntradasMercadoriasAquisicaoServicoExterior(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoExterior);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> EntradasMercadoriasAquisicaoServicoEstadoOutrosEstados(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoEstadoOutrosEstados);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> EntradasAtivoImobilizadoMaterialUsoConsumo(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAtivoImobilizadoMaterialUsoConsumo);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> EntradasAquisicaoServicoEnergiaEletrica(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoEnergiaEletrica);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> EntradasAquisicaoServicoComunicacao(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(entradaAquisicaoServicoComunicacao);
        }

        public static System.Collections.Generic.IEnumerable<Movimento> SaidasMercadoriasAquisicaoServicoPrestado(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(saidaAquisicaoServicoPrestado);
        }

        public static System.Collections.Generic.IEnumerable<Movimento> TodasSaidas(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteSaidas();
        }

		public static System.Collections.Generic.IEnumerable<Movimento> SaidasMercadoriasAquisicaoServicoPrestadoOutrosEstados(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(saidaAquisicaoServicoPrestadoOutrosEstados);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> SaidasMercadoriasAquisicaoServicoExterior(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(saidaAquisicaoServicoExterior);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> SaidasMercadoriasAquisicaoServicoEstadoOutrosEstados(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(saidaAquisicaoServicoEstadoOutrosEstados);
        }

		public static System.Collections.Generic.IEnumerable<Movimento> SaidasAtivoImobilizadoMaterialUsoConsumo(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            return movimentos.SomenteComCfops(saidaAtivoImobilizadoMaterialUsoConsumo);
        }

        /// <summary>
        /// Builds a new exclusion list on each call from seven entry arrays, leaving out
        /// entradaAquisicaoServicoPrestadoRICMS and outraEntradaMercadoriaNaoEspecificada, and
        /// passes it to SomenteSemCfops.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> EntradasNenhumDosCfopsAcima(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {

		// Codes listed in two arrays, such as "3201", end up twice in this list; the set of codes
		// it holds is the same either way.
		var arrayTodos = new System.Collections.Generic.List<string>();
		arrayTodos.AddRange(entradaAquisicaoServicoPrestado);
		arrayTodos.AddRange(entradaAquisicaoServicoPrestadoOutrosEstados);
		arrayTodos.AddRange(entradaAquisicaoServicoExterior);
		arrayTodos.AddRange(entradaAquisicaoServicoEstadoOutrosEstados);
		arrayTodos.AddRange(entradaAtivoImobilizadoMaterialUsoConsumo);
		arrayTodos.AddRange(entradaAquisicaoServicoEnergiaEletrica);
		arrayTodos.AddRange(entradaAquisicaoServicoComunicacao);

            return movimentos.SomenteSemCfops(arrayTodos.ToArray());
        }

        /// <summary>
        /// Same construction over all five exit arrays; since the list is rebuilt on each call,
        /// edits to any exit array carry straight into this result.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Movimento> SaidasNenhumDosCfopsAcima(this System.Collections.Generic.IEnumerable<Movimento> movimentos)
        {
            var arrayTodos = new System.Collections.Generic.List<string>();
		arrayTodos.AddRange(saidaAquisicaoServicoPrestado);
		arrayTodos.AddRange(saidaAquisicaoServicoPrestadoOutrosEstados);
		arrayTodos.AddRange(saidaAquisicaoServicoExterior);
		arrayTodos.AddRange(saidaAquisicaoServicoEstadoOutrosEstados);
		arrayTodos.AddRange(saidaAtivoImobilizadoMaterialUsoConsumo);

            return movimentos.SomenteSemCfops(arrayTodos.ToArray());
        }

		#endregion
    }
}
