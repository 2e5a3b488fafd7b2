using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.ComponentModel.Design.Serialization;

namespace Welteria.Tools
{
	/// <summary>
	/// Utilitaire du designer
	/// </summary>
	public abstract class DesignerTransactionUtility
	{
		/// <summary>
		/// Execute une action comme une transaction dans le hote du designer (visual studio)
		/// </summary>
		/// <param name="hote">hote du designer VS</param>
		/// <param name="transactionName">Nom de la transaction</param>
		/// <param name="methode">Méthode à executer</param>
		/// <param name="parametre">Paramètre de la méthode</param>
		public static object DoInTransaction(IDesignerHost hote, string transactionName, TransactionAwareParamedMethod methode, object parametre)
		{
			DesignerTransaction transaction = null;
			object retour = null;

			try
			{
				//On commence la transaction
				transaction = hote.CreateTransaction(transactionName);
				retour = methode(hote, parametre);
			}
			catch (CheckoutException ex)
			{
				//extraction refusée ou annulée : la transaction est annulée aussi
				if (transaction != null)
					transaction.Cancel();
				transaction = null;
				if (ex != CheckoutException.Canceled)
				{
					throw;
				}
			}
			catch
			{
				//en cas d'erreur, on annule la transaction
				if (transaction != null)
				{
					transaction.Cancel();
					transaction = null;
				}

				throw;
			}
			finally
			{
				if (transaction != null)
					transaction.Commit();
			}

			return retour;
		}
	}
}
