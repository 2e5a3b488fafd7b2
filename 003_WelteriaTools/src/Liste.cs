/*
 * Extends BindingList with List-style helpers (sort by comparison, find, insert before a match,
 * add a range), with property-based sorting and searching that a DataGridView drives through the
 * BindingList core overrides, and with filtered sub-lists kept in step with it. A property sort
 * keeps a copy of the order from before the first sort so RemoveSort can put it back. Filtered
 * lists registered through AjouterListeFiltree are refilled from their Match predicate whenever
 * this list or their predicate changes, on their Form's thread when one is set; deletions only
 * prune items no longer present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Windows.Forms;

namespace Welteria.Tools
{
    // Implémentation d'une classe <Liste> héritant de <BindingList>
    // * Ajoute les fonctionnalités de tri et de remplissage des listes déroulantes de l'interface
    // * Ajoute des manipulations supplémentaires en simulant le comportement des classes <List> et <ObservableCollection>
	public class Liste<T> : BindingList<T>
    {
        #region Manipulation affichage DataGrid

        /// <summary>
        /// Convertit la liste au format <DataTable> (utilisé par défaut dans les objets <DataGridView>)
        /// </summary>
        public DataTable ToDataTable()
        {
            // Builds one column per public property of T, typed by that property, then one row per
            // item with the values read by reflection.
            DataTable dataTable = new DataTable();

            foreach (PropertyInfo item in typeof(T).GetProperties())
                dataTable.Columns.Add(new DataColumn(item.Name, Nullable.GetUnderlyingType(item.PropertyType) ?? item.PropertyType));

            foreach (T thisItem in this)
            {
                DataRow dataRow = dataTable.NewRow();

                foreach (PropertyInfo item in typeof(T).GetProperties())
                    dataRow[item.Name] = item.GetValue(thisItem, null) ?? DBNull.Value;

                dataTable.Rows.Add(dataRow);
            }

            return dataTable;
        }

        #endregion

		#region Manipulation élements de liste

        /// <summary>
        /// Triez la liste en utilisant la méthode de comparaison spécifiée.
        /// </summary>
        /// <param name="comparison">la méthode de comparaison qui détermine si un objet est inférieur, identique ou supérieur à un autre</param>
        public void Sort(Comparison<T> comparison)
        {
            // Sorts a snapshot, then clears and refills the list, so bound controls see a reset
            // followed by one add per item rather than moves.
            T[] items = ToArray();

            Array.Sort<T>(items, comparison);

            ViderEtAjouter(items);
        }
        
        /// <summary>
        /// Triez la liste en utilisant la méthode de comparaison spécifiée.
        /// </summary>
        /// <param name="comparer">la méthode de comparaison qui détermine si un objet est inférieur, identique ou supérieur à un autre</param>
        public void Sort(Comparer<T> comparer)
        {
            T[] items = ToArray();

            Array.Sort<T>(items, comparer);

            ViderEtAjouter(items);
        }
        
        /// <summary>
        /// Triez la liste en utilisant la méthode de comparaison spécifiée.
        /// </summary>
        /// <param name="index">Index d'élément à partir d'où commencer le tri.</param>
        /// <param name="count">Nombre d'éléments à trier.</param>
        /// <param name="comparer">Méthode de comparaison que l'on doit suivre qui détermine si un objet est inférieur, identique ou supérieur à un autre.</param>
        public void Sort(int index, int count, Comparer<T> comparer)
        {
            // Only the items from index to index+count-1 are reordered; the others keep their
            // places when the list is refilled.
            T[] items = ToArray();

            Array.Sort<T>(items, index, count, comparer);

            Clear();
			
            AddRange(items);
        }
        
        /// <summary>
        /// Triez la liste en utilisant l'implémentation par défaut <see cref="IComparable&lt;T&gt;"/> pour chaque élement.
        /// </summary>
        public void Sort()
        {
            T[] items = ToArray();

            // Array.Sort relies on each item's IComparable and throws InvalidOperationException
            // when the items can't be compared.
            Array.Sort<T>(items);

            ViderEtAjouter(items);
        }

        /// <summary>
        /// Recherche un élément de la liste qui correspond aux conditions définies par le <see cref="match"/> spécifié.
        /// </summary>
        /// <param name="match">Condition à respecter</param>
        /// <returns>Élément correspondant aux conditions</returns>
        public T Find(Predicate<T> match)
        {
            // Returns the first match in list order, or default(T) when none matches, so a null
            // result can't be told apart from a stored null item.
            foreach (T item in this)
            {
                if (match(item)) return item;
            }

            return default(T);
        }

        /// <summary>
        /// Recherche un élément de la liste et renvoie l'index correspondant.
        /// </summary>
        /// <param name="item">Élément correspondant aux conditions</param>
        /// <returns>Index de l'élément</returns>
        public int FindIndex(T item)
        {
            int count = Count;
            
            for (int i = 0; i < count; i++)
            {
                // Compares with the stored item's Equals, so an override of Equals on T decides
                // what counts as the same item.
                if (this[i].Equals(item)) return i;
            }
            
            return -1;
        }

        /// <summary>
        /// Insère un élément avant, dans la liste, à l'emplacement d'un élément correspondant à la condition spécifiée par <param name="match"/> </summary>
        /// <param name="match">Condition à respecter</param>
        /// <param name="item">Élément à insérer</param>
        public T Insert(Predicate<T> match, T item)
        {
            T o = Find(match);

            // When nothing matches, the item is appended at the end; otherwise it takes the
            // matched item's index and pushes that item one place down.
            if (!Contains(o) || !match(o))
                Add(item);
            else
                Insert(IndexOf(o), item);

            return item;
        }

        /// <summary>
        /// Déplace un élément de la liste, à l'emplacement d'un élément correspondant à la condition spécifiée par <param name="match"/> </summary>
        /// <param name="match">Condition à respecter</param>
        /// <param name="item">Élément à insérer</param>
        public T Move(Predicate<T> match, T item)
        {
            // Removing first means the item can't be its own anchor; an item not yet in the list
            // is simply inserted.
            Remove(item);

            return Insert(match, item);
        }

        /// <summary>
        /// Renvoit la liste au format de tableau d'éléments
        /// </summary>
        /// <returns></returns>
        public T[] ToArray()
        {
            // Snapshot copy, so sorting it and then clearing the list doesn't lose the items.
            int count = Count;
            T[] array = new T[count];

            for (int i = 0; i < count; i++)
                array[i] = this[i];

            return array;
        }

        /// <summary>
        /// Ajoute plusieurs éléments à la fin de la liste
        /// </summary>
        /// <param name="items">Collection d'éléments</param>
        public void AddRange(IEnumerable<T> items)
        {
            // A null collection is ignored; each item goes through Add, so each one raises its own
            // ListChanged.
            if (items == null) return;

            foreach (T o in items)
				Add(o);
        }

        /// <summary>
        /// Insère un élément juste avant l'élément cherché
        /// </summary>
        /// <param name="itemToFind">l'élément avant lequel l'insertion sera faite</param>
        /// <param name="itemToInsert">élément à insérer</param>
        public void AddBefore(T itemToFind, T itemToInsert)
        {
            int index = FindIndex(itemToFind);
            // If itemToFind is not in the list, the new item goes to the front.
            Insert(index < 0 ? 0 : index, itemToInsert);
        }

        /// <summary>
        /// Vide la liste et remplit avec une nouvelle collection
        /// </summary>
        /// <param name="items">Collection d'éléments</param>
        public void ViderEtAjouter(IEnumerable<T> items)
        {
            // Clear raises a Reset before the adds, so filtered lists and grids are rebuilt from
            // scratch.
            Clear();

            AddRange(items);
        }
		
		#endregion
		
		#region Implémentation BindingList

        /// <summary>
        /// la liste supporte nativement la recherche
        /// </summary>
        protected override bool SupportsSearchingCore { get { return true; } }

        #region Implémentation nécessaire pour le tri des colonnes dans les DataGridView

	    /// <summary>
	    /// State of the property sort a DataGridView requests from a column header: whether it is
	    /// active, its direction and its property.
	    /// </summary>
	    private bool isSortedValue;
        private ListSortDirection sortDirectionValue;
        private PropertyDescriptor sortPropertyValue;
        
        /// <summary>
        /// sortedList holds the sorted property values; unsortedList holds the items in their order
        /// before the first property sort.
        /// </summary>
        private ArrayList sortedList;
        private ArrayList unsortedList;

        /// <summary>
        /// Retourne la dernière propriété sur laquelle a été effectué le tri, ou null si aucun tri n'est effectif.
        /// Voir <see cref="DataGridView.Sort"/>.
        /// </summary>
        protected override PropertyDescriptor SortPropertyCore { get { return sortPropertyValue; } }
		
        /// <summary>
        /// Retourne la dernière direction sur laquelle a été effectué le tri, <see cref="ListSortDirection.Descending"/> ou aucune comme valeur par défaut.
        /// Voir <see cref="DataGridView.Sort"/>.
        /// </summary>
        protected override ListSortDirection SortDirectionCore { get { return sortDirectionValue; } }

        /// <summary>
        /// La liste supporte nativement le tri
        /// </summary>
        protected override bool SupportsSortingCore { get { return true; } }

        /// <summary>
        /// Retourne si la liste est triée
        /// </summary>
        protected override bool IsSortedCore { get { return isSortedValue; } }
		
		/// <summary>
		/// Indices of every match found by the last FindCore call, read back by Find(string,
		/// object).
		/// </summary>
		private ArrayList selectedIndices;

        /// <summary>
        /// Recherche un élément par son index dans la liste triée.
        /// </summary>
        /// <param name="prop">
        /// Une instance de <see cref="PropertyDescriptor"/>. Cela peut désigner n'importe quelle propriété dans <see cref="Liste&lt;T&gt;" />.)
        /// </param>
        /// <param name="key">
        /// La valeur de la propriété du côté de l'index à rechercher.
        /// </param>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            // Scans every item and compares the property value with key through Equals; null
            // values never match. Returns the index of the first match, and -1 otherwise, leaving
            // every matching index in selectedIndices.
            PropertyInfo propInfo = typeof(T).GetProperty(prop.Name);

			int position = -1;
			
			// Reset on each call so matches from an earlier search are never mixed in.
			selectedIndices = new ArrayList();
			
            if (key != null)
			{
                for (int i = 0; i < Count; ++i)
                {
                    T item;

                    item = Items[i];
                    
                    if (propInfo.GetValue(item, null) != null &&
                        propInfo.GetValue(item, null).Equals(key)) 
					{
                        if (position < 0) position = i;
						
                        selectedIndices.Add (i);
                    }
                }
			}
			
            return position;
        }
        
		/// <summary>
		/// Result handed back by Find(string, object); set to null when the property name is
		/// unknown.
		/// </summary>
		private int[] returnIndices = null;
        
		/// <summary>
        /// Recherche un élément par son index dans la liste non-triée.
        /// Utilisé pour le Data Binding
        /// </summary>
        /// <param name="property">
        /// le nom de la propriété
        /// </param>
        /// <param name="key">
        /// la valeur de la propriété à rechercher
        /// </param>
        public int[] Find(string property, object key)
        {
            // Vérifie que la propriété spécifiée existe
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            // The property is looked up by name ignoring case.
            PropertyDescriptor prop = properties.Find(property, true);

            if (prop == null)
                returnIndices = null;
            else
                returnIndices = FindCore(prop, key) >= 0 ? (int[])selectedIndices.ToArray (typeof(int)) : null;

			return returnIndices;
        }
        
        /// <summary>
        /// Trie les éléments de la liste en utilisant les propriétes et la direction spécifiées.
        /// </summary>
        /// <param name="prop">Une instance de <see cref="PropertyDescriptor"/>. Cela peut désigner n'importe quelle propriété dans <see cref="Liste&lt;T&gt;" />.)</param>
        /// <param name="direction">Une des valeurs de <see cref="ListSortDirection"/></param>
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
			sortedList = new ArrayList();

            // Vérifie que le type supporte l'interface IComparable
            Type interfaceType = prop.PropertyType.GetInterface("IComparable");

            if (interfaceType == null && prop.PropertyType.IsValueType) 
			{
                Type underlyingType = Nullable.GetUnderlyingType(prop.PropertyType);
                
				if (underlyingType != null) 
                    interfaceType = underlyingType.GetInterface("IComparable");
            }
			
			
            if (interfaceType != null)
            {
                // Définit la propriété de tri et la direction de tri
                sortPropertyValue = prop;
                sortDirectionValue = direction;


                // The order is captured only when no sort is active, so after sorting twice
                // RemoveSort still goes back to the order from before the first sort.
                if (!isSortedValue)
                    unsortedList = new ArrayList(Count);
                
                // La méthode <sortedList.Sort ()> utilise <System.Collections.Comparer> comme comparateur  par défaut

                object value;
                
                foreach (T item in Items)
                {
                    value = item;
                    
                    sortedList.Add(prop.GetValue(value));

                    if (!isSortedValue)
                    {
                        // Stocke la liste non triée
                        unsortedList.Add(value);
                    }
                }
                
                // ArrayList.Sort uses the default Comparer on the property values; Descending
                // simply reverses the ascending result.
                sortedList.Sort();

                if (direction == ListSortDirection.Descending)
                    sortedList.Reverse();

				int[] indices;
				
                // Recherche une valeur dans la liste triée puis détermine son index initial
                for (int i = 0; i < Count; i++)
                {
					// For each position i, finds the items whose property equals the i-th sorted
					// value and swaps them into place. Example with values 3,1,2 ascending: sorted
					// is 1,2,3; i=0 finds 1 at index 1 and swaps to 1,3,2; i=1 finds 2 at index 2
					// and swaps to 1,2,3; i=2 finds 3 already at 2.
					indices = Find(prop.Name, sortedList[i]);
                    
					if (indices != null && indices.Length > 0) 
                    {
						foreach (int index in indices)
						{
							if (index != i) SwapItems(i, index);
						}
                    }
				}

                isSortedValue = true;
                
                // A single Reset makes bound grids reload the whole list after all the swaps.
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
            else        // Si le type ne supporte pas l'interface IComparable =>
			{
                // Reached for a property that is neither IComparable nor a nullable of a
                // comparable type.
                throw new NotSupportedException(Formateur.Chaine("Cannot sort by {0} (does not implement IComparable)", prop.Name));
            }
        }
        
        /// <summary>
        /// Supprime le tri de la liste, et restaure l'ordre originel des éléments dans la liste.
        /// </summary>
        protected override void RemoveSortCore()
        {
            // Does nothing if no property sort has ever run.
            if (unsortedList != null)
            {
                // Items deleted since the sort leave the saved order, items added since go at its
                // end, so it holds the same items as the list.
                for (int i = unsortedList.Count - 1; i >= 0; i--)
                    if (!Contains((T)unsortedList[i])) unsortedList.RemoveAt(i);

                foreach (T item in Items)
                    if (!unsortedList.Contains(item)) unsortedList.Add(item);

                for (int i = 0; i < unsortedList.Count; i++)
                {
                    // The saved items are written back by position through the indexer.
                    this[i] = (T)unsortedList[i];
                }

                isSortedValue = false;

                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
            }
        }

        /// <summary>
        /// Supprime le tri de la liste, et restaure l'ordre originel des éléments dans la liste.
        /// </summary>
        public void RemoveSort()
        {
            RemoveSortCore();
        }

        private void SwapItems(int fromIndex, int toIndex)
        {
        	// Each assignment goes through the indexer, so one swap raises two ItemChanged
        	// notifications, and each of them refills the filtered lists.
        	T value = this[fromIndex];
        	this[fromIndex] = this[toIndex];
        	this[toIndex] = value;
        }
        
        /// <summary>
        /// Enregistre une nouvelle donnée.  
        /// </summary>
        /// <param name="itemIndex">l'index de l'objet</param>
        public override void EndNew(int itemIndex)
		{
        	// A row just committed at the end of a sorted list is sorted into place before the
        	// base commit.
        	if (sortPropertyValue != null && itemIndex == Count - 1)
        		ApplySortCore (sortPropertyValue, sortDirectionValue);


			base.EndNew(itemIndex);
		}

        /// <summary>
        /// Trie les éléments de la liste en utilisant les propriétes et la direction spécifiées.
        /// </summary>
        /// <param name="property">Une chaîne désignant une propriété dans <see cref="Liste&lt;T&gt;" />.)</param>
        /// <param name="direction">Une des valeurs <see cref="ListSortDirection"/></param>
        public void ApplySort(string property, ListSortDirection direction)
        {
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(typeof(T));
            // Looks the property up by name ignoring case; an unknown name throws instead of being
            // ignored.
            PropertyDescriptor prop = properties.Find(property, true);

            if (prop != null) ApplySortCore(prop, direction);
            else throw new NotSupportedException(Formateur.Chaine("Cannot sort by {0} (this property does not exist)", property));
        }
        
        #endregion
		
        #endregion

        #region Constructeurs

        public Liste()
			: base ()
		{}
		
		/// <summary>
		/// BindingList keeps the given list as its storage, so changes made through this list also
		/// show in it.
		/// </summary>
		public Liste(IList<T> liste)
			: base (liste)
		{}
		
        #endregion

        #region Support groupes

        /// <summary>
        /// Filtered lists fed by this list; the collection and the ListChanged subscription are
        /// created together on first registration and dropped together when the last list is
        /// removed.
        /// </summary>
        private Liste<ListeFiltree<T>> _listesFiltrees;
        /// <summary>
        /// Set while a filtered list is being refilled; a refill requested in the meantime is
        /// skipped.
        /// </summary>
        private bool _initListeFiltreeEnCours;
        public void AjouterListeFiltree (ListeFiltree<T> listeFiltree)
        {
        	if (_listesFiltrees == null)
        	{
        		_listesFiltrees = new Liste<ListeFiltree<T>> ();
        		ListChanged += TraiterListChanged;
        	}
        	
     		// Registration fills the filtered list at once, then refills it each time its Match
     		// changes.
     		_listesFiltrees.Add (listeFiltree);
     		InitialiserListeFiltree (listeFiltree);
         	listeFiltree.MatchChanged += new ListeFiltree<T>.MatchChangedDelegate ((sender, e)	=>
        	                                                                       {
        	                                                                       	TraiterMatchChanged (sender);
        	                                                                       });
        }

        public void AjouterListeFiltree (ListeFiltree<T> listeFiltree, Predicate<T> match)
        {
        	// The predicate is set before registration so the first fill already uses it.
        	listeFiltree.Match = match;
        	AjouterListeFiltree (listeFiltree);
        }
        
        public void SupprimerListeFiltree (ListeFiltree<T> listeFiltree)
        {
        	if (listeFiltree == null) return;
        	if (_listesFiltrees == null || !_listesFiltrees.Contains (listeFiltree)) return;

        	_listesFiltrees.Remove (listeFiltree);
        	// The removed list is emptied so it keeps no items from this list.
        	listeFiltree.Clear ();
        	
        	if (_listesFiltrees.Count == 0)
        	{
        		_listesFiltrees = null;
        		ListChanged -= TraiterListChanged;
        	}
        }
        
        private void InitialiserListeFiltree (ListeFiltree<T> listeFiltree)
        {
        	// When the filtered list belongs to a form, the refill runs on that form's thread
        	// through Invoke, which waits until it is done.
        	if (listeFiltree.Form != null)
        	{
	        	listeFiltree.Form.Invoke ((MethodInvoker)delegate () {
	        	                          	InitialiserListeFiltreeThreadSafe (listeFiltree);
	        	                          });
	        	return;
        	}
        	
        	InitialiserListeFiltreeThreadSafe (listeFiltree);
        }
        
        private void InitialiserListeFiltreeThreadSafe (ListeFiltree<T> listeFiltree)
        {
        	if (_initListeFiltreeEnCours)	return;
        	_initListeFiltreeEnCours = true;
        	
        	listeFiltree.Clear ();
        	
        	foreach (var item in this)
        	{
        		// With no Match predicate the filtered list stays empty.
        		if (listeFiltree.Match != null && listeFiltree.Match (item))
        			listeFiltree.Add (item);
        	}
        	
        	_initListeFiltreeEnCours = false;
        }

        private void TraiterMatchChanged(object sender)
        {
        	var listeFiltree = sender as ListeFiltree<T>;
        	// InitialiserListeFiltree also goes through Invoke; on the form's own thread Invoke
        	// runs the delegate straight away.
        	if (listeFiltree.Form != null)
        	{
	        	listeFiltree.Form.Invoke ((MethodInvoker)delegate () {
	        	                          	InitialiserListeFiltree (listeFiltree);
	        	                          });
	        	return;
        	}
        	
        	InitialiserListeFiltree (listeFiltree);
        }
        
        private void TraiterListChanged (object sender, ListChangedEventArgs e)
        {
        	// Every registered filtered list is updated, each on its own form's thread when it has
        	// one.
        	foreach (var listeFiltree in _listesFiltrees)
        	{
	        	if (listeFiltree.Form != null)
	        	{
		        	listeFiltree.Form.Invoke ((MethodInvoker)delegate () {
		        	                          	TraiterListChangedThreadSafe (listeFiltree, e);
		        	                          });
	        	}
	        	else
	        	{
	        		TraiterListChangedThreadSafe (listeFiltree, e);
	        	}
        	}
        }
        
        private void TraiterListChangedThreadSafe (ListeFiltree<T> listeFiltree, ListChangedEventArgs e)
        {
        	// A deletion only removes filtered items no longer in this list, walking backwards so
        	// a removal doesn't shift the indices still to visit; any other change, including each
        	// swap made by a sort, refills the filtered list from scratch.
        	if (e.ListChangedType == ListChangedType.ItemDeleted)
        	{
        		for (int i = listeFiltree.Count - 1; i >= 0; i--)
        		{
	        		if (!Contains (listeFiltree[i])) listeFiltree.Remove (listeFiltree[i]);
        		}
        	}
        	else
        	{
        		InitialiserListeFiltree (listeFiltree);
        	}
        }
        #endregion
    }
}
