/*
 * Form designer adding a "Copier les noms" verb that writes the names of selected controls to the
 * clipboard, one per line. It follows selection changes and copies from the selection held before
 * the most recent change, not the current one. The copy runs inside a designer transaction.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Welteria.Tools;

namespace Welteria.Tools
{
	#region FenetreDesigner
	[PermissionSet( SecurityAction.Demand, Name = "FullTrust" )]
	public class FenetreDesigner : DocumentDesigner
	{
		DesignerVerbCollection			_verbes;
		DesignerVerb					_verbeCopierNoms;
		ICollection						_selectedComponents;
		ICollection						_selectedComponentsPrevious;
		ISelectionService				_selectionService;

		#region Propriétés
		public override DesignerVerbCollection Verbs
		{
			get
			{
				// Built on first read and reused afterwards.
				if( _verbes == null )
				{
					_verbes = new DesignerVerbCollection();
					_verbeCopierNoms = new DesignerVerb( "Copier les noms", new System.EventHandler( CopierNomsHandler ) );
					_verbeCopierNoms.Enabled = true;
					_verbes.AddRange( new DesignerVerb[] { _verbeCopierNoms } );
				}
				return _verbes;
			}
		}
		#endregion Propriétés

		#region Constructeur
		public FenetreDesigner()
		{
		}
		#endregion Constructeur

		public override void Initialize( IComponent component )
		{
			base.Initialize( component );
			_selectionService = (ISelectionService)GetService( typeof( ISelectionService ) );
			if( _selectionService != null )
			{
				_selectionService.SelectionChanged += TraiterSelectionChanged;
			}
		}

		/// <summary>
		/// Each change shifts the current selection into the previous slot, so only the last two
		/// selections are kept.
		/// </summary>
		private void TraiterSelectionChanged( object sender, System.EventArgs e )
		{
			if( _selectionService != null )
			{
				_selectedComponentsPrevious = _selectedComponents;
				_selectedComponents = _selectionService.GetSelectedComponents();
			}
		}

		#region CopierComposant
		private void CopierNomsHandler( object sender, System.EventArgs e )
		{
			IDesignerHost lHote = (IDesignerHost)GetService( typeof( IDesignerHost ) );
			// Without a designer host nothing is copied.
			if( lHote == null )
				return;

			DesignerTransactionUtility.DoInTransaction( lHote, "CopierNoms", new TransactionAwareParamedMethod( CopierNomsTransaction ), null );
		}

		private object CopierNomsTransaction( IDesignerHost hote, object parametre )
		{
			// Non-control components are skipped; with no earlier selection an empty string is
			// written.
			ListeString lListeNoms = new ListeString();
			if( _selectedComponentsPrevious != null )
			{
				foreach( Component lComposant in _selectedComponentsPrevious )
				{
					if( lComposant is Control )
					{
						lListeNoms.Add( ( lComposant as Control ).Name );
					}
				}
			}
			PressePapier.Ecrire( string.Join( "\r\n", lListeNoms ) );

			return null;
		}
		#endregion CopierComposant
	}
	#endregion FenetreDesigner
}
