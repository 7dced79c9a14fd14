/*
 * Builds the SEFII file for the ICMS classification content. CreateFile loads the store's movement
 * and, when ConteudoArquivo is ClassificacaoSefii, registers bloco 0, bloco E and bloco 9 in that
 * order before the base Arquivo writes the file. Every record in the blocos is built from the same
 * IStoreSef and linked into a tree under an opening record, with a closing record that receives
 * that opening record. Bloco 9 is registered last, and its 9900 and 9999 records receive this
 * Arquivo itself.
 */
using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.Bloco0;
using GaldeZa.DI.SefII.Bloco9;
using GaldeZa.DI.SefII.BlocoE;
using GaldeZa.DI.SefII.TabelaExternas;

namespace GaldeZa.DI.SefII.Arquivos
{
	public class LaIcmsArquivo : Arquivo
	{
		readonly IStoreSef _store;

		/// <summary>
		/// Named SEFII with the flag true, the same name LancamentoControleFiscais passes, so only
		/// the content type selects which blocos get built. A null store is refused here.
		/// </summary>
		public LaIcmsArquivo( IStoreSef store ) : base( "SEFII", true )
		{
			if ( store == null )
			{
				throw new ArgumentNullException( "store", "Parâmetro não pode ser nulo" );
			}
			_store = store;
		}

		public override string CreateFile( string pPath, string cnpjOrCpf )
		{
			// Order matters here: the movement is loaded before records are built from the store,
			// and all blocos must be attached before base.CreateFile runs.
			_store.LoadMoviment();
			AddBlocos( _store );
			return base.CreateFile( pPath, cnpjOrCpf );
		}

		#region [ privates methods ]

		private void AddBlocos(IStoreSef storesef)
		{
			// Any other content type leaves the file without blocos added by this class.
			if ( storesef.ConteudoArquivo == ConteudoArquivoSefEnum.ClassificacaoSefii )
			{
				AddRecordsForLaIcms(storesef);
			}
		}

		private void AddRecordsForLaIcms( IStoreSef storesef )
		{
			Bloco bloco0;
			bloco0 = AddBloco( new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			Registro0000 reg0000 = new Registro0000( storesef );
			Registro0001 reg0001 = new Registro0001();
			Registro0005 reg0005 = new Registro0005( storesef );
			Registro0025 reg0025 = new Registro0025( storesef );
			Registro0030 reg0030 = new Registro0030( storesef );
			Registro0100 reg0100 = new Registro0100( storesef );
			Registro0150 reg0150 = new Registro0150( storesef );
			Registro0400 reg0400 = new Registro0400( storesef );
			Registro0450 reg0450 = new Registro0450( storesef );
			Registro0455 reg0455 = new Registro0455();
			Registro0460 reg0460 = new Registro0460( storesef );
			Registro0465 reg0465 = new Registro0465( storesef );
			Registro0470 reg0470 = new Registro0470( storesef );
			// Bloco 0 here carries 0025 between 0005 and 0030 and has no 0200 item records. 0990
			// closes 0000 and is given it as its argument.
			reg0000.Registros.Add( reg0001 );
			reg0000.Registros.Add( new Registro0990( reg0000 ) );
			reg0001.Registros.Add( reg0005 );
			reg0001.Registros.Add( reg0025 );
			reg0001.Registros.Add( reg0030 );
			reg0001.Registros.Add( reg0100 );
			reg0001.Registros.Add( reg0150 );
			reg0001.Registros.Add( reg0400 );
			reg0001.Registros.Add( reg0450 );
			reg0450.AddRecordNorma( reg0455 );
			bloco0.Registros.Add( reg0000 );
			// AddBloco is called for bloco 0, then E, then 9, in that sequence.
			AddBlocoE( storesef );
			AddBloco9();
		}

		private void AddBlocoE(IStoreSef storesef)
		{
			Bloco blocoE;
			RegistroE020 regE020;
			RegistroE025 regE025;
			RegistroE050 regE050;
			RegistroE055 regE055;
			RegistroE060 regE060;
			RegistroE065 regE065;
			RegistroE080 regE080;
			RegistroE100 regE100;
			RegistroE105 regE105;
			RegistroE120 regE120;
			RegistroE140 regE140;
			RegistroE300 regE300;
			RegistroE305 regE305;
			RegistroE310 regE310;
			RegistroE330 regE330;
			RegistroE340 regE340;
			RegistroE350 regE350;
			RegistroE360 regE360;
			RegistroE500 regE500;
			RegistroE520 regE520;
			RegistroE525 regE525;
			RegistroE540 regE540;
			RegistroE550 regE550;
			RegistroE560 regE560;
			blocoE = AddBloco(new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			var regE001 = new RegistroE001();
			var regE003 = new RegistroE003();
			regE020 = new RegistroE020( storesef );
			regE025 = new RegistroE025( storesef );
			regE050 = new RegistroE050( storesef );
			regE055 = new RegistroE055();
			regE060 = new RegistroE060( storesef );
			regE065 = new RegistroE065( storesef );
			regE080 = new RegistroE080( storesef );
			regE100 = new RegistroE100( storesef );
			regE105 = new RegistroE105();
			regE120 = new RegistroE120( storesef );
			regE140 = new RegistroE140( storesef );
			regE300 = new RegistroE300( storesef );
			regE305 = new RegistroE305( storesef );
			regE310 = new RegistroE310();
			regE330 = new RegistroE330();
			regE340 = new RegistroE340( storesef );
			regE350 = new RegistroE350( storesef );
			regE360 = new RegistroE360( storesef );
			regE500 = new RegistroE500( storesef );
			regE520 = new RegistroE520();
			regE525 = new RegistroE525();
			regE540 = new RegistroE540( storesef );
			regE550 = new RegistroE550( storesef );
			regE560 = new RegistroE560( storesef );
			// Ten records sit directly under E001, starting with E003, which takes no store and
			// gets no children.
			regE001.Registros.Add( regE003 );
			regE001.Registros.Add( regE020 );
			regE001.Registros.Add( regE050 );
			regE001.Registros.Add( regE060 );
			regE001.Registros.Add( regE080 );
			regE001.Registros.Add( regE100 );
			regE001.Registros.Add( regE120 );
			regE001.Registros.Add( regE140 );
			regE001.Registros.Add( regE300 );
			regE001.Registros.Add( regE500 );
			// Detail records hang off their parents through AppendRegistroMovimentoFilho. E300
			// gets six children (E305, E310, E330, E340, E350, E360) and E500 gets five (E520,
			// E525, E540, E550, E560), each added in the order listed.
			regE020.AppendRegistroMovimentoFilho( regE025 );
			regE050.AppendRegistroMovimentoFilho( regE055 );
			regE060.AppendRegistroMovimentoFilho( regE065 );
			regE100.AppendRegistroMovimentoFilho( regE105 );
			regE300.AppendRegistroMovimentoFilho( regE305 );
			regE300.AppendRegistroMovimentoFilho( regE310 );
			regE300.AppendRegistroMovimentoFilho( regE330 );
			regE300.AppendRegistroMovimentoFilho( regE340 );
			regE300.AppendRegistroMovimentoFilho( regE350 );
			regE300.AppendRegistroMovimentoFilho( regE360 );
			regE500.AppendRegistroMovimentoFilho( regE520 );
			regE500.AppendRegistroMovimentoFilho( regE525 );
			regE500.AppendRegistroMovimentoFilho( regE540 );
			regE500.AppendRegistroMovimentoFilho( regE550 );
			regE500.AppendRegistroMovimentoFilho( regE560 );
			blocoE.Registros.Add( regE001 );
			// E990 closes the bloco and is handed E001, the root of the subtree it follows.
			blocoE.Registros.Add( new RegistroE990( regE001 ) );
		}

		private void AddBloco9()
		{
			Bloco block9;
			block9 = AddBloco(new Bloco
				{
					Registros = new List<IRegistro>()
				}
			);
			// 9900 gets the whole Arquivo, while 9990 gets only 9001, and 9999 again gets the
			// Arquivo.
			var reg9001 = new Registro9001( new Registro9900( this ) );
			var reg9990 = new Registro9990( reg9001 );
			var reg9999 = new Registro9999( this );
			block9.Registros = new List<IRegistro>
			{
				reg9001,
				reg9990,
				reg9999,
			};
		}

		#endregion
	}
}
