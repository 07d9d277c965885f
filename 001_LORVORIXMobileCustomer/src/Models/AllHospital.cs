/*
 * Plain data holders for hospital and geographic records, with no logic and no shared state.
 * AllHospital carries one hospital's display text, contact details, flags, pictures, map position
 * and speciality list, almost all as strings. AllProvinceModel and MainHospitalModel have the same
 * set of members. Each of their public properties reads and writes its own private backing field
 * with no checks, so they behave like auto-properties. Callers fill these objects from data they
 * receive and read them back for display, map pins and navigation.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LORVORIX.MobileCustomer.Helpers;

namespace LORVORIX.MobileCustomer.Models
{
    /// <summary>
    /// One hospital record. Members without an initializer start at the type default: null for
    /// strings, lists and nullable numbers, and 0 for the int members.
    /// </summary>
    public class AllHospital
    {
        /// <summary>
        /// The search page uses this number as the hospital's key. It becomes a map pin's PinId,
        /// and OpenInformation looks a hospital up by it with FirstOrDefault, so when two records
        /// share a value only the first is found.
        /// </summary>
        public int no { get; set; }
        public string code { get; set; }
        /// <summary>
        /// The page's search box lowercases this property and matches the typed text as a substring
        /// of it. The list search therefore relies on this property being filled, even though the
        /// TH and EN variants exist beside it.
        /// </summary>
        public string HospitalName { get; set; }
        public string HospitalNameTH { get; set; }
        public string HospitalNameEN { get; set; }
        public string advertise { get; set; }
        public string sector { get; set; }
        public string ClinicType { get; set; }
        public string IsCreditCard { get; set; }
        public string Visitingtime { get; set; }
        public string Location { get; set; }
        public string ShuttleBus { get; set; }
        public string parking { get; set; }
        public string transportation { get; set; }
        public string birthday { get; set; }
        public string rule112 { get; set; }
        public string rule113 { get; set; }
        public string rule114 { get; set; }
        public string rule115 { get; set; }
        public string rule117 { get; set; }
        public string rule118 { get; set; }
        public string rule119 { get; set; }
        public string rule11A { get; set; }
        public string rule11B { get; set; }
        public string rule11C { get; set; }
        public string rule11D { get; set; }
        public string rule11E { get; set; }
        public string rule11F { get; set; }
        public string rule11G { get; set; }
        public string rule11H { get; set; }
        public string rule11I { get; set; }
        public string ContagiousDiseases { get; set; }
        public string NewHospital { get; set; }
        public string NewFloor { get; set; }
        public string StaffSale { get; set; }
        public string rate { get; set; }
        public string class_h { get; set; }

        /// <summary>
        /// Like most members here, it is kept as raw text. Any parsing into numbers, dates or flags
        /// is left to the code that reads it.
        /// </summary>
        public string PricePlan { get; set; }
        public string Datasend { get; set; }
        public string SocialInsurance { get; set; }

        public string picture { get; set; }   
        public string picture1 { get; set; }
        public string picture2 { get; set; }
        public string picture3 { get; set; }
        public string picture4 { get; set; }
        public string opdtime { get; set; }
        public string opdtimebreak { get; set; }
        public string describe { get; set; }
        public string warning { get; set; }
        public string rbm { get; set; }
        public string notice { get; set; }
        public string net { get; set; }
        public string rul { get; set; }
        public string aem { get; set; }
        public string telephone { get; set; }
        public string fax { get; set; }
        public string smc { get; set; }
        public string normal_rate { get; set; }
        public string aea { get; set; }
        public string alg { get; set; }
        public string memu { get; set; }
        public string health_support { get; set; }
        public string emg { get; set; }
        public string tdbs { get; set; }
        public string idate { get; set; }
        /// <summary>
        /// Unlike the other flag-like members, this is an int, so a record that never sets it reads
        /// as 0 rather than null.
        /// </summary>
        public int HongKongInsurance { get; set; }
        public string ambu { get; set; }
        public string appoi { get; set; }
        /// <summary>
        /// Nullable, so "no coordinate" can be told apart from 0.0. The map code reads
        /// latitude.Value and longitude.Value directly. A hospital whose latitude or longitude is
        /// null makes that call throw, and pins for it and later hospitals are then not added.
        /// </summary>
        public Nullable<double> latitude { get; set; }
        public Nullable<double> longitude { get; set; }

        /// <summary>
        /// Nullable int, so an absent value stays null instead of looking like 0.
        /// </summary>
        public Nullable<int> codeNo { get; set; }

        public string FullAddress { get; set; }
        public string City { get; set; }

        /// <summary>
        /// No initializer, so this stays null until it is assigned. Readers must handle null as
        /// well as an empty list.
        /// </summary>
        public List<string> speciality { get; set; }
    }

    /// <summary>
    /// Geographic entry exposed through explicit backing fields. Every getter returns its field
    /// unchanged and every setter stores the value as given, with no validation or change
    /// notification.
    /// </summary>
    public class AllProvinceModel
    {
        private int _GeoID;
        private int _GeoIDRef;
        private string _GeoName_en;
        private string _GeoName_th;
        private string _GeoLevel;
        private string _GeoAttribute;
        private bool IsSelected;
        private bool _PageYear;
        private string _GeoNamePinyin;
        private int _PageIndex;
        /// <summary>
        /// Long and Lat are ints here, unlike the double latitude and longitude on AllHospital, so
        /// these coordinates hold whole numbers only.
        /// </summary>
        private int _Long;
        private int _Lat;
        private string _Provice_tt;
        private string _CountryCode;
        private string _CountryName;
        /// <summary>
        /// Kept as a string, while GeoID itself is an int.
        /// </summary>
        private string _GeoID_Pro;


        public int GeoID
        {
            get { return this._GeoID; }
            set { this._GeoID = value; }
        }
        public int GeoIDRef
        {
            get { return this._GeoIDRef; }
            set { this._GeoIDRef = value; }
        }
        public string GeoName_en
        {
            get { return this._GeoName_en; }
            set { this._GeoName_en = value; }
        }
        public string GeoName_th
        {
            get { return this._GeoName_th; }
            set { this._GeoName_th = value; }
        }
        public string GeoLevel
        {
            get { return this._GeoLevel; }
            set { this._GeoLevel = value; }
        }
        public string GeoAttribute
        {
            get { return this._GeoAttribute; }
            set { this._GeoAttribute = value; }
        }
        /// <summary>
        /// Stored as a bool despite its name, so it holds only true or false.
        /// </summary>
        public bool PageYear
        {
            get { return this._PageYear; }
            set { this._PageYear = value; }
        }
        public string GeoNamePinyin
        {
            get { return this._GeoNamePinyin; }
            set { this._GeoNamePinyin = value; }
        }
        public int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }
        public int Long
        {
            get { return this._Long; }
            set { this._Long = value; }
        }
        public int Lat
        {
            get { return this._Lat; }
            set { this._Lat = value; }
        }
        public string Provice_tt
        {
            get { return this._Provice_tt; }
            set { this._Provice_tt = value; }
        }
        public string CountryCode
        {
            get { return this._CountryCode; }
            set { this._CountryCode = value; }
        }
        public string CountryName
        {
            get { return this._CountryName; }
            set { this._CountryName = value; }
        }
        public string GeoID_Pro
        {
            get { return this._GeoID_Pro; }
            set { this._GeoID_Pro = value; }
        }
    }

    /// <summary>
    /// Same member names, types and pass-through behaviour as AllProvinceModel. The two are
    /// unrelated types, so moving data between them means copying each property by hand.
    /// </summary>
    public class MainHospitalModel
    {
        private int _GeoID;
        private int _GeoIDRef;
        private string _GeoName_en;
        private string _GeoName_th;
        private string _GeoLevel;
        private string _GeoAttribute;
        private bool IsSelected;
        private bool _PageYear;
        private string _GeoNamePinyin;
        private int _PageIndex;
        private int _Long;
        private int _Lat;
        private string _Provice_tt;
        private string _CountryCode;
        private string _CountryName;
        private string _GeoID_Pro;

        public int GeoID
        {
            get { return this._GeoID; }
            set { this._GeoID = value; }
        }
        public int GeoIDRef
        {
            get { return this._GeoIDRef; }
            set { this._GeoIDRef = value; }
        }
        public string GeoName_en
        {
            get { return this._GeoName_en; }
            set { this._GeoName_en = value; }
        }
        public string GeoName_th
        {
            get { return this._GeoName_th; }
            set { this._GeoName_th = value; }
        }
        public string GeoLevel
        {
            get { return this._GeoLevel; }
            set { this._GeoLevel = value; }
        }
        public string GeoAttribute
        {
            get { return this._GeoAttribute; }
            set { this._GeoAttribute = value; }
        }
        public bool PageYear
        {
            get { return this._PageYear; }
            set { this._PageYear = value; }
        }
        public string GeoNamePinyin
        {
            get { return this._GeoNamePinyin; }
            set { this._GeoNamePinyin = value; }
        }
        public int PageIndex
        {
            get { return this._PageIndex; }
            set { this._PageIndex = value; }
        }
        public int Long
        {
            get { return this._Long; }
            set { this._Long = value; }
        }
        public int Lat
        {
            get { return this._Lat; }
            set { this._Lat = value; }
        }
        public string Provice_tt
        {
            get { return this._Provice_tt; }
            set { this._Provice_tt = value; }
        }
        public string CountryCode
        {
            get { return this._CountryCode; }
            set { this._CountryCode = value; }
        }
        public string CountryName
        {
            get { return this._CountryName; }
            set { this._CountryName = value; }
        }
        public string GeoID_Pro
        {
            get { return this._GeoID_Pro; }
            set { this._GeoID_Pro = value; }
        }
    }
}
