/*
 * A bindable menu entry that holds an id, a title, three image URLs, a section and the view model
 * type to open. Setting `Section` also sets `Id` to the section's integer value, and each setter
 * raises its own property change.
 */
using System;
using GALSAZA.Core.Infra.MvvmFramwork;
using GALSAZA.Core.Settings;

namespace GALSAZA.Core.ViewModels
{
    public class MenuViewModel : BaseViewModel
    {
        private long _id;
        /// <summary>
        /// The strings start as empty strings rather than null.
        /// </summary>
        private string _title = string.Empty;
        private string _imageUrl = string.Empty;
        private string _selectedImageUrl = string.Empty;
        private string _currentImageUrl = string.Empty;
        private GeneralActions _section;

        public long Id
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
            }
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        public string SelectedImageUrl
        {
            get => _selectedImageUrl;
            set
            {
                _selectedImageUrl = value;
                RaisePropertyChanged(() => SelectedImageUrl);
            }
        }

        public string CurrentImageUrl
        {
            get => _currentImageUrl;
            set
            {
                _currentImageUrl = value;
                RaisePropertyChanged(() => CurrentImageUrl);
            }
        }

        public GeneralActions Section
        {
            get => _section;
            set
            {
                _section = value;
                // A section whose enum value is 3 gives `Id` 3. `Id`'s change is raised before
                // `Section`'s.
                Id = (int)_section;
                RaisePropertyChanged(() => Section);
            }
        }

        /// <summary>
        /// A public field, so assigning it raises no change notification.
        /// </summary>
        public Type ViewModelType;
    }
}
