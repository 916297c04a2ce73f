/*
 * Models a node of a tri-state checkbox tree. Checking or clearing a node pushes that value down
 * to all descendants, and each change re-derives the parent's state (true, false, or null when
 * mixed) from its children, up to the root. Parent links exist only after Initialize runs on the
 * root, which also recomputes inner nodes from their leaves. Parents listen to their children's
 * PropertyChanged to re-raise Accepted, which with Differences counts checked leaves and all
 * leaves.
 */
namespace IGCheckboxTree
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.ComponentModel;

    public class Item : NotificationObject
    {
        /// <summary>
        /// Set only by Initialize; while it is null, SetIsChecked skips the upward step.
        /// </summary>
        private Item Parent;

        private bool? _isChecked;
        private string _name;
        private bool _isEnabled;
        private ObservableCollection<Item> _children;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        public Item(string name, bool isEnabled, bool initialState)
        {
            Name = name;
            Children = new ObservableCollection<Item>();
            // Subscribing here wires each child added later, including through collection
            // initializers, to Item_PropertyChanged.
            Children.CollectionChanged += Children_CollectionChanged;
            
            // This runs while Children is still empty, so nothing reaches descendants; Initialize
            // replaces an inner node's state set here.
            IsChecked = initialState;
            IsEnabled = isEnabled;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // Parent is set before the child initializes, so the child's own verification can
            // already reach this node; children finish first, so states settle bottom-up.
            foreach (var child in this.Children)
            {
                child.Parent = this;
                child.Initialize();
            }
            if (this.Children.Count > 0)
            {
                this.VerifyCheckState();
            }
        }

        #endregion

        #region properties

        public string Name
        {
            get { return _name; }
            private set { _name = value; }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { _isEnabled = value; }
        }

        public ObservableCollection<Item> Children
        {
            get { return _children; }

            private set { _children = value; }
        }

        public bool? IsChecked
        {
            get { return _isChecked; }
            set { this.SetIsChecked(value, true, true); }
        }

        void SetIsChecked(bool? value, bool updateChildren, bool updateParent)
        {
            // Only a real change propagates or notifies, which also stops the upward recursion
            // once a parent's derived state stays the same.
            if (_isChecked != value)
            {
                _isChecked = value;

                // A null (mixed) value is never pushed down. Children pass updateParent false so
                // this node isn't re-derived while only some of them are updated.
                if (updateChildren && value.HasValue)
                {
                    foreach (var child in this.Children)
                    {
                        child.SetIsChecked(value, true, false);
                    }
                }

                if (updateParent && this.Parent != null)
                {
                    this.Parent.VerifyCheckState();
                }

                this.FirePropertyChanged(() => this.IsChecked);
                this.FirePropertyChanged(() => this.Accepted);
            }
        }

        /// <summary>
        /// Takes the children's common value, or null as soon as two differ: children true, false
        /// give null; true, true give true. SetIsChecked then moves it upward without touching
        /// children.
        /// </summary>
        void VerifyCheckState()
        {
            bool? state = null;
            for (var i = 0; i < this.Children.Count; ++i)
            {
                bool? current = this.Children[i].IsChecked;
                if (i == 0)
                {
                    state = current;
                }
                else if (state != current)
                {
                    state = null;
                    break;
                }
            }

            SetIsChecked(state, false, true);
        }

        /// <summary>
        /// Number of records in accepted state
        /// </summary>
        public int Accepted
        {
            // Counts checked leaves in the subtree, and a leaf counts itself. Example: a node with
            // leaves true and false has Accepted 1 and Differences 2.
            get { return CountTotalAccepted(this); }
        }
        /// <summary>
        /// Number of records with differences
        /// </summary>
        public int Differences
        {
            get { return this.CountTotalDifferences(this); }
        }

        /// <summary>
        /// Descends only into children that have children and adds 1 per leaf; a node with no
        /// children returns 1.
        /// </summary>
        public int CountTotalDifferences(Item node)
        {
            int count = 0;
            if (node.Children.Count != 0)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    if (node.Children[i].Children.Count == 0)
                    {
                        count += 1;
                    }
                    else
                    {
                        count += CountTotalDifferences(node.Children[i]);
                    }
                }
            }
            else
            {
                count = 1;
            }
            return count;
        }

        public int CountTotalAccepted(Item node)
        {
            int count = 0;
            if (node.Children.Count != 0)
            {
                for (int i = 0; i < node.Children.Count; i++)
                {
                    if (node.Children[i].Children.Count == 0)
                    {
                        if (node.Children[i].IsChecked == true)
                        {
                            count += 1;
                        }
                    }
                    else
                    {
                        count += CountTotalAccepted(node.Children[i]);
                    }
                }
            }
            else
            {
                // Tests this item rather than node; the two are the same when reached through
                // Accepted.
                if (IsChecked == true)
                {
                    count = 1;
                }
                else
                {
                    count = 0;
                }
            }

            return count;
        }


        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (Item item in e.NewItems)
                {
                    item.PropertyChanged += Item_PropertyChanged;
                }
            }

            if (e.OldItems != null)
            {
                foreach (Item item in e.OldItems)
                {
                    item.PropertyChanged -= Item_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Raises Accepted on any child property change, and that event reaches this item's own
        /// parent in turn, so a leaf change bubbles to every ancestor.
        /// </summary>
        public void Item_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.FirePropertyChanged(() => this.Accepted);
        }

        #endregion
    }
}
