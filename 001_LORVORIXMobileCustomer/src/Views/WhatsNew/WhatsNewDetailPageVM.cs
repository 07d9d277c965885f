/*
 * View model for a detail page that holds one WhatsNewModel item and a loading flag, raising
 * property-change notifications so bound views refresh, and pops the page off the navigation stack
 * given to the constructor when BackCommand runs.
 */
using System;
using LORVORIX.MobileCustomer.Common;
using LORVORIX.MobileCustomer.Helpers;
using LORVORIX.MobileCustomer.Interfaces;
using LORVORIX.MobileCustomer.Models;
using DLToolkit.Forms.Controls;
using Xamarin.Forms;

namespace LORVORIX.MobileCustomer.Views.WhatsNew
{
    public class WhatsNewDetailPageVM : BaseViewModel
    {
        public IEventTracker eventTracker;

        bool _Showloading = false;
        private WhatsNewModel _WhatsNewData;//รายละเอียด

        /// <summary>
        /// The base constructor gets null, so Navigation must be assigned here before BackCommand
        /// can pop the page.
        /// </summary>
        public WhatsNewDetailPageVM(INavigation _Nav) : base(null)
        {
            Navigation = _Nav;
            BackCommand = new DelegateCommand((obj) => BackCommandAsync(obj));
            eventTracker = DependencyService.Get<IEventTracker>();

        }


        // กำลังดาวโหลดข้อมูล
        public bool Showloading
        {
            get { return _Showloading; }
            set
            {
                // The equality check stops a repeated assignment of the same value from raising
                // another Showloading notification.
                if (_Showloading != value)
                {
                    _Showloading = value;

                    OnPropertyChanged("Showloading");
                }
            }
        }

        public string ImgeShowloading
        {
            get
            {

                // Any language setting other than exactly "Thai" falls back to the English gif.
                if (Settings.GeneralSelectedLanguage == "Thai") return "showloading_th.gif";
                else return "showloading_en.gif";

            }
        }




        public WhatsNewModel WhatsNewData
        {
            get { return _WhatsNewData; }
            set
            {
                if (_WhatsNewData != value)
                {
                    _WhatsNewData = value;
                    OnPropertyChanged("WhatsNewData");
                }
            }
        }


        // ย้อนกลับ
        async void BackCommandAsync(object obj)
        {

            // Called from the command without being awaited, so the command returns before the pop
            // finishes.
            await Navigation.PopAsync();
        }

        // ย้อนกลับ
        public DelegateCommand BackCommand { get; }


    }
}
