/*
 * Backs the main window. It holds the shown place (Root), current conditions, hourly and daily
 * forecasts, chart series and unit texts as bindable properties. Weather loads on a worker thread,
 * either for the IP-located Root or for a chosen LocationItem, through HFHelper calls blocked on
 * with .Result. The results are assigned on the UI thread through the dispatcher. Progress goes
 * out over the MvvmLight Messenger with TokenHelper tokens: UpdateInfo before a city load, GetInfo
 * when done and GetInfoError on an exception. The °C/°F commands convert the already loaded values
 * in place rather than fetching again.
 */
using Weather.Client.Utility;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using LiveCharts;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Weather.Client.ViewModel
{
    public class MainViewModel : ViewModelBase
    {
        #region 字段
        /// <summary>
        /// Static, so every MainViewModel shares one helper. Each constructor call adds another
        /// UpdateSearchLocations handler to its CustomAction.
        /// </summary>
        private static CustomActionHelper customActionHelper = new CustomActionHelper();
        #endregion

        #region 属性
        /// <summary>
        /// 背景图片
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage backgroundImage;
        public System.Windows.Media.Imaging.BitmapImage BackgroundImage
        {
            get { return backgroundImage; }
            set { Set(ref backgroundImage, value); }
        }

        /// <summary>
        /// 搜索城市
        /// </summary>
        private bool isOpenSearchCity;
        public bool IsOpenSearchCity
        {
            get { return isOpenSearchCity; }
            set { Set(ref isOpenSearchCity, value); }
        }

        /// <summary>
        /// 搜索关键字
        /// </summary>
        private string searchKey;
        public string SearchKey
        {
            get { return searchKey; }
            set
            {
                // A blank key empties Locations at once; a non-blank key changes nothing until
                // SearchCommand runs.
                Set(ref searchKey, value);
                UpdateSearchLocations(value);
            }
        }

        /// <summary>
        /// 当前城市
        /// </summary>
        public Utility.Root root;
        public Utility.Root Root
        {
            get
            {
                // Falls back to the IP result on first read; it stays null if HFHelper.GetLocation
                // has not yet filled HFHelper.Root.
                if (root == null)
                    root = HFHelper.Root;
                return root;
            }
            set { Set(ref root, value); }
        }

        /// <summary>
        /// 气温图表数据
        /// </summary>
        private ChartValues<double> tempValues;
        public ChartValues<double> TempValues
        {
            get
            {
                // Created on demand and later cleared and refilled rather than replaced, so a
                // chart bound to this instance sees each change.
                if (tempValues == null)
                    tempValues = new ChartValues<double>();
                return tempValues;
            }
            set { Set(ref tempValues, value); }
        }

        /// <summary>
        /// 气温图表时间
        /// </summary>
        private List<string> labels;
        public List<string> Labels
        {
            get
            {
                if (labels == null)
                    labels = new List<string>();
                return labels;
            }
            set { Set(ref labels, value); }
        }

        /// <summary>
        /// 定位城市集合
        /// </summary>
        private ObservableCollection<LocationItem> locations = new ObservableCollection<LocationItem>();
        public ObservableCollection<LocationItem> Locations
        {
            get { return locations; }
            set { Set(ref locations, value); }
        }

        /// <summary>
        /// 24小时气温和风向
        /// </summary>
        private ObservableCollection<HourlyItem> hourlyItems = new ObservableCollection<HourlyItem>();
        public ObservableCollection<HourlyItem> HourlyItems
        {
            get { return hourlyItems; }
            set { Set(ref hourlyItems, value); }
        }
        /// <summary>
        /// 七天气温和风向集合
        /// </summary>
        private ObservableCollection<DailyItem> dailyItems = new ObservableCollection<DailyItem>();
        public ObservableCollection<DailyItem> DailyItems
        {
            get { return dailyItems; }
            set { Set(ref dailyItems, value); }
        }

        /// <summary>
        /// 关键字为空时清空城市查询结果
        /// </summary>
        /// <param name="city"></param>
        public void UpdateSearchLocations(string city)
        {
            if (string.IsNullOrWhiteSpace(city))
            {
                // Dispatcher.Invoke is needed because the handler can be called from
                // CustomActionHelper's background task, and an ObservableCollection bound to the
                // view must change on the UI thread.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    Locations.Clear();
                });
            }
        }
        /// <summary>
        /// 当前天气情况
        /// </summary>
        private Now nowInfo;
        public Now NowInfo
        {
            get { return nowInfo; }
            set { Set(ref nowInfo, value); }
        }
        /// <summary>
        /// 当前气温
        /// </summary>
        public Utility.DailyItem daily;
        public Utility.DailyItem Daily
        {
            get { return daily; }
            set { Set(ref daily, value); }
        }

        /// <summary>
        /// 摄氏度 °C ，华摄氏度 °F
        /// </summary>
        public string tempEnumText = "C";
        public string TempEnumText
        {
            get { return tempEnumText; }
            set { Set(ref tempEnumText, value); }
        }
        /// <summary>
        /// 风速单位
        /// </summary>
        public string windSpeedUnitText = " km/h";
        public string WindSpeedUnitText
        {
            get { return windSpeedUnitText; }
            set { Set(ref windSpeedUnitText, value); }
        }
        #endregion

        #region 命令
        public MainViewModel()
        {
            customActionHelper.CustomAction += UpdateSearchLocations;
        }
        /// <summary>
        /// 获取当前设备IP所在城市
        /// </summary>
        public void GetLocationFromIPExcuted()
        {
            // Runs on a worker thread because the HFHelper calls below block with .Result until a
            // reply is parsed.
            Task.Run(() =>
            {
                try
                {
                    // Root must be set before the next lines read Root.lon and Root.lat. Setting
                    // it on the UI thread raises its change notice there. If HFHelper.Root is
                    // still null, the read below throws and the error token is sent.
                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        Root = HFHelper.Root;
                    });
                    // No unit is passed, so this path always requests "m" whatever TempEnumText
                    // shows.
                    Now now = HFHelper.GetNowWeatherInfo(Root.lon, Root.lat).Result;
                    // A null now or a non-numeric icon throws here, which is reported through
                    // GetInfoError_Token.
                    var imagePath = WeatherInfoExtend.GetImageSource<BackImageAttribute>(int.Parse(now.icon));
                    List<DailyItem> dailys = HFHelper.GetDailyWeatherInfo(Root.lon, Root.lat).Result;
                    List<HourlyItem> hourlys = HFHelper.GetHoursWeatherInfo(Root.lon, Root.lat).Result;

                    System.Windows.Application.Current.Dispatcher.Invoke(() =>
                    {
                        NowInfo = now;
                        BackgroundImage = WeatherInfoExtend.GetImageSource(imagePath);
                        HourlyItems = new ObservableCollection<HourlyItem>(hourlys);
                        DailyItems = GetDailyModels(dailys);
                        // Runs after HourlyItems is assigned, so the filter trims the freshly
                        // loaded hours. An empty daily list throws here and goes to the catch.
                        DailySelectedCommandExcuted(dailys[0]);
                        Daily = DailyItems[0];

                        // The chart is rebuilt from the filtered hours. A label is added only when
                        // fxTime parses, so Labels can end up shorter than TempValues.
                        TempValues.Clear(); Labels.Clear();
                        foreach (var item in HourlyItems)
                        {
                            TempValues.Add(item.temp);
                            if (DateTime.TryParse(item.fxTime, out DateTime date))
                                Labels.Add(date.ToString("HH:mm"));
                        }
                    });

                    // Sent from the worker thread once the UI update has finished, because
                    // Dispatcher.Invoke waits for it.
                    Messenger.Default.Send<object>(null, TokenHelper.GetInfo_Token);
                }
                catch
                {
                    Messenger.Default.Send<object>(null, TokenHelper.GetInfoError_Token);
                }
            });
        }
        public RelayCommand<LocationItem> SelectedCityCommand
        {
            get { return new RelayCommand<LocationItem>(SelectedCityCommandExcuted); }
        }
        /// <summary>
        /// 选择城市
        /// </summary>
        /// <param name="obj"></param>
        private void SelectedCityCommandExcuted(LocationItem obj)
        {
            // The unit follows what is on screen ("m" for Celsius, otherwise "i"), so the fetched
            // values need no conversion afterwards.
            var unit = TempEnumText == "C" ? "m" : "i";
            // Sent on the caller's thread before any request starts, ahead of the matching GetInfo
            // or GetInfoError token.
            Messenger.Default.Send<object>(null, TokenHelper.UpdateInfo_Token);
            Task.Run(() =>
            {
                try
                {
                    Now now = HFHelper.GetNowWeatherInfo(obj.lon, obj.lat, unit).Result;
                    List<HourlyItem> hourlys = HFHelper.GetHoursWeatherInfo(obj.lon, obj.lat, unit).Result;
                    List<DailyItem> dailys = HFHelper.GetDailyWeatherInfo(obj.lon, obj.lat, unit).Result;
                    // If any of the three calls returned null, the shown data is left as it was,
                    // yet GetInfo_Token is still sent below.
                    if (now != null && hourlys != null && dailys != null)
                    {
                        var imagePath = WeatherInfoExtend.GetImageSource<BackImageAttribute>(int.Parse(now.icon));
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Root is rebuilt from the selection so that RefreshCommand later
                            // reloads this same place.
                            Root = new Utility.Root
                            {
                                city = obj.name,
                                country = obj.country,
                                lon = obj.lon,
                                lat = obj.lat
                            };

                            NowInfo = now;
                            HourlyItems = new ObservableCollection<HourlyItem>(hourlys);
                            DailyItems = GetDailyModels(dailys);
                            BackgroundImage = WeatherInfoExtend.GetImageSource(imagePath);
                            Daily = DailyItems[0];
                            
                            TempValues.Clear(); Labels.Clear();
                            foreach (var item in HourlyItems)
                            {
                                TempValues.Add(item.temp);
                                if (DateTime.TryParse(item.fxTime, out DateTime date))
                                    Labels.Add(date.ToString("HH:mm"));
                            }
                        });
                    }
                    Messenger.Default.Send<object>(null, TokenHelper.GetInfo_Token);
                }
                catch
                {
                    Messenger.Default.Send<object>(null, TokenHelper.GetInfoError_Token);
                }
            });
        }
        /// <summary>
        /// 更新七天天气情况
        /// </summary>
        /// <param name="dailys"></param>
        /// <returns></returns>
        private ObservableCollection<DailyItem> GetDailyModels(List<DailyItem> dailys)
        {
            // Marks the first day IsSelected and every other day not selected. This changes the
            // objects in dailys themselves rather than copies; an empty list gives an empty
            // collection.
            List<DailyItem> items = new List<DailyItem>();
            for (int i = 0; i < dailys.Count; i++)
            {
                var item = dailys[i];
                item.IsSelected = i == 0;
                items.Add(item);
            }

            return new ObservableCollection<DailyItem>(items);
        }
        /// <summary>
        /// 选择天气
        /// </summary>
        public RelayCommand<DailyItem> DailySelectedCommand
        {
            get { return new RelayCommand<DailyItem>(DailySelectedCommandExcuted); }
        }
        private void DailySelectedCommandExcuted(DailyItem obj)
        {
            // DateTime.Parse throws on an unreadable fxDate. The filter then keeps hours dated
            // before the second day after the selected one: for day D, hours on D and D+1 stay.
            var date = DateTime.Parse(obj.fxDate);
            HourlyItems = new ObservableCollection<HourlyItem>(HourlyItems
                .Where(h => DateTime.TryParse(h.fxTime, out DateTime fxTime) && fxTime.Date < date.Date.AddDays(2))
                .ToArray());
        }
        /// <summary>
        /// 刷新天气数据
        /// </summary>
        public RelayCommand RefreshCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Refresh feeds the current Root back through city selection, so it reuses
                    // that path's unit choice and messages.
                    SelectedCityCommandExcuted(new LocationItem
                    {
                        name = Root.city,
                        country = Root.country,
                        lon = Root.lon,
                        lat = Root.lat,
                    });
                });
            }
        }
        /// <summary>
        /// 根据输入关键字进行城市查询
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // Old results are cleared on every run, including the blank-key case that
                    // returns straight after.
                    Locations.Clear();
                    if (string.IsNullOrWhiteSpace(SearchKey))
                        return;
                    Task.Run(() =>
                    {
                        // Blocks on the lookup, which retries internally on exceptions. A blank or
                        // failed reply gives an empty list, not null.
                        var cities = HFHelper.GetCityName(SearchKey).Result;
                        System.Windows.Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Replaces the whole collection rather than adding to it, so the
                            // binding picks it up through the property change.
                            Locations = new ObservableCollection<LocationItem>(cities);
                        });
                    });
                });
            }
        }
        /// <summary>
        /// 更新摄氏度 °C 为 华摄氏度 °F 格式
        /// </summary>
        public RelayCommand TempFUpdateCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The guard makes a second press while already in °F do nothing, so values are
                    // never converted twice. Example: 20 °C becomes 20 × 1.8 + 32 = 68 °F.
                    if (TempEnumText == "C")
                    {
                        TempEnumText = "F";
                        WindSpeedUnitText = " mile/h";
                        NowInfo.temp = NowInfo.temp * 1.8 + 32;
                        NowInfo.feelsLike = NowInfo.feelsLike * 1.8 + 32;
                        // 10 km/h × 0.62137 = 6.2137, rounded to one decimal: 6.2 mile/h.
                        NowInfo.windSpeed = Math.Round(NowInfo.windSpeed * 0.62137, 1);
                        foreach (var daily in DailyItems)
                        {
                            daily.tempMax = daily.tempMax * 1.8 + 32;
                            daily.tempMin = daily.tempMin * 1.8 + 32;
                        }
                        // The chart series is refilled from the converted hours; Labels hold times
                        // only and stay as they are.
                        TempValues.Clear();
                        foreach (var hour in HourlyItems)
                        {
                            hour.temp = hour.temp * 1.8 + 32;
                            TempValues.Add(hour.temp);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// 更新华摄氏度 °F 为 摄氏度 °C 格式
        /// </summary>
        public RelayCommand TempCUpdateCommand
        {
            get
            {
                return new RelayCommand(() =>
                {
                    // The inverse of the °F command, guarded the same way. 68 °F gives (68 − 32) /
                    // 1.8 = 20 °C; temperatures are not rounded.
                    if (TempEnumText == "F")
                    {
                        TempEnumText = "C";
                        WindSpeedUnitText = " km/h";
                        NowInfo.temp = (NowInfo.temp - 32) / 1.8;
                        NowInfo.feelsLike = (NowInfo.feelsLike - 32) / 1.8;
                        // Because of the rounding, wind speed only returns approximately: 6.2 /
                        // 0.62137 = 9.978, shown as 10.0.
                        NowInfo.windSpeed = Math.Round(NowInfo.windSpeed / 0.62137, 1);
                        foreach (var daily in DailyItems)
                        {
                            daily.tempMax = (daily.tempMax - 32) / 1.8;
                            daily.tempMin = (daily.tempMin - 32) / 1.8;
                        }
                        TempValues.Clear();
                        foreach (var hour in HourlyItems)
                        {
                            hour.temp = (hour.temp - 32) / 1.8;
                            TempValues.Add(hour.temp);
                        }
                    }
                });
            }
        }
        #endregion
    }
}
