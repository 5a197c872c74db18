/*
 * Answers client callbacks that ask for a map and returns it as a JSON dictionary in
 * Response.Result. A load-map event picks its source by the navigation context's activity type. In
 * the multi-map activity it fetches the map from BpMaps by the id in the first event argument. In
 * the single-map activity it reads the SubActivityMaps that the activity control stored as state.
 * The map's canvas, layers, title and zooms are then serialised. Answer correction and solution
 * requests do nothing, and Heartbeat delegates with the BpMaps type arguments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Selvivik.TellMeMore.BusinessData.Content;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    [Serializable]
    public class MapsSubActivityProcessor : SubActivityCallbackProcessor
    {
        public const string LOAD_MAP_EVENT_NAME = "LoadMapEvent";
        public const string MAP_STATE_NAME = "MapState";

        private const string JsonCanvasPropertyName = "canvas";
        private const string JsonLayersPropertyName = "layers";
        private const string JsonTitlePropertyName = "title";
        private const string JsonZoomsPropertyName = "zooms";

        /// <summary>
        /// The base processor handles the callback first; events other than LOAD_MAP_EVENT_NAME get
        /// no further handling here.
        /// </summary>
        public override void OnProcessCallback(SubActivityEnvironmentArgument environment,
            string eventName, string[] eventArguments)
        {
            base.OnProcessCallback(environment, eventName, eventArguments);
            switch (eventName)
            {
                case LOAD_MAP_EVENT_NAME:
                    LoadMap(environment, eventArguments);
                    break;
            }
        }

        public override void Heartbeat()
        {
            Heartbeat<BpMaps, ActivityMaps, SubActivityMaps>();
        }

        private void LoadMap(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
            // Each case of the switch below assigns the map to return.
            SubActivityMaps subActivityMaps = null;
            switch (PublicPageData.NavigationContext.ActivityType)
            {
                // In the maps activity the first event argument carries the map id chosen from the menu.
                case ActivityType.Maps:
                {
                    // eventArguments[0] must hold a string that SelvivikId accepts as a map id.
                    var mapId = new SelvivikId(eventArguments[0]);
                    subActivityMaps = BpMaps.Instance.GetSubActivityDataById(TrackingId, mapId,
                        TranslationLanguage);
                    break;
                }

                case ActivityType.Map:
                    // In the single map activity the map is the one stored by the activity control under
                    // MAP_STATE_NAME; a new empty SubActivityMaps is the fallback.
                    subActivityMaps = GetStateData(MAP_STATE_NAME, new SubActivityMaps());
                    break;
            }
            Response.Result = GetJsonMap(subActivityMaps);
        }

        /// <summary>
        /// Builds the four top-level properties in the order canvas, layers, title, zooms. Each
        /// layer that is an IconLayer becomes a vector entry. Any other layer is cast to SliceLayer
        /// and becomes a slice entry.
        /// </summary>
        private JsonInstanceDictionary GetJsonMap(SubActivityMaps map)
        {
            var jsonMap = new JsonInstanceDictionary();

            jsonMap.AddProperty(JsonCanvasPropertyName, map.Canvas.Reference);

            var layersCollection = new Collection<object>();
            foreach (var layer in map.Layers)
            {
                if (layer is IconLayer)
                {
                    // Icon entries carry IsVector true with the icon list; slice entries carry
                    // IsVector false with a slices dictionary, so the flag tells the two shapes
                    // apart.
                    layersCollection.Add(new
                    {
                        name = layer.Name.Translation,
                        IsVector = true,
                        icons = ((IconLayer) layer).Icons
                    });
                }
                else
                {
                    // Keys are turned into strings. For example, key 2 with collection [0,1,4]
                    // becomes "2": [0,1,4]. Dictionary.Add throws if two keys give the same
                    // string.
                    var imageSlicesDictionary = new Dictionary<string, Collection<int>>();
                    foreach (var image in ((SliceLayer) layer).ImageSlices)
                    {
                        imageSlicesDictionary.Add(image.Key.ToString(), image.Value.ImageSlices);
                    }
                    layersCollection.Add(new
                    {
                        name = layer.Name.Translation,
                        IsVector = false,
                        slices = imageSlicesDictionary
                    });
                }
            }
            jsonMap.AddProperty(JsonLayersPropertyName, layersCollection);
            jsonMap.AddProperty(JsonTitlePropertyName, map.Title.Translation);
            jsonMap.AddProperty(JsonZoomsPropertyName, map.Zooms);

            return jsonMap;
        }

        /// <summary>
        /// Both answer overrides are empty, so these requests leave Response unchanged.
        /// </summary>
        public override void CorrectUserAnswer(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }

        public override void GetSolution(SubActivityEnvironmentArgument environment, string[] eventArguments)
        {
        }
    }
}
