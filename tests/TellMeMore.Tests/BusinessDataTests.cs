using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.BusinessData.Content.Question;
using Selvivik.TellMeMore.BusinessData.Navigation.Context;
using Selvivik.TellMeMore.BusinessData.Product;
using Selvivik.TellMeMore.BusinessExceptions;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;
using Xunit;

namespace TellMeMore.Tests.BusinessData
{
    public class BusinessExceptionTests
    {
        private static T RoundTrip<T>(T exception) where T : Exception
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, exception);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }

        [Fact]
        public void BadStringLength_KeepsParameterAndStringAcrossSerialization()
        {
            BadStringLengthException copy = RoundTrip(new BadStringLengthException("hostName", "x", "Refused"));

            Assert.Equal("hostName", copy.ParameterName);
            Assert.Equal("x", copy.BadString);
            Assert.Equal("Refused [Bad length for hostName: x]", copy.Message);
        }

        [Fact]
        public void InvalidUserAccountId_NamesTheKindOfIdAfterSerialization()
        {
            InvalidUserAccountIdException copy = RoundTrip(new InvalidUserAccountIdException(new SelvivikId("42"), "Failed"));

            Assert.Equal("Failed [The given UserAccountId 42 was invalid]", copy.Message);
        }

        [Fact]
        public void BusinessException_WrappingKeepsTheTraceIdOfTheInnerException()
        {
            DataSourceAccessException inner = new DataSourceAccessException("db down");

            BusinessException wrapper = new BusinessException(null, inner);

            Assert.Equal(inner.Id, wrapper.Id);
            Assert.Equal(inner.Id, RoundTrip(wrapper).Id);
        }
    }

    public class ProductSettingsTests
    {
        [Fact]
        public void ProductSettingsData_XmlRoundTripKeepsAttributesUrlAndPerDisciplineFlags()
        {
            ProductSettingsData settings = new ProductSettingsData();
            settings.ProductName = "TMM";
            settings.ContentVersion = 7;
            settings.FreeModeIsAvailable = true;
            settings.ActivationServerUrl = "http://127.0.0.1/activation";
            settings.ShowEuroNews = new SerializableDictionary<SelvivikId, bool>();
            settings.ShowEuroNews.Add(new SelvivikId("EN"), true);

            XmlSerializer serializer = new XmlSerializer(typeof(ProductSettingsData));
            string xml;
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, settings);
                xml = writer.ToString();
            }
            ProductSettingsData copy;
            using (StringReader reader = new StringReader(xml))
            {
                copy = (ProductSettingsData)serializer.Deserialize(reader);
            }

            Assert.Contains("code=\"TMM\"", xml);
            Assert.Equal(7, copy.ContentVersion);
            Assert.True(copy.FreeModeIsAvailable);
            Assert.Equal(new Uri("http://127.0.0.1/activation"), copy.ServerUrl);
            Assert.True(copy.ShowEuroNews[new SelvivikId("EN")]);
        }
    }

    public class NavigationContextTests
    {
        [Theory]
        [InlineData(false, "; WS=Undefined}")]
        [InlineData(true, "; WS=Undefined; eoai}")]
        public void FreeContext_IsInFreeModeAndMarksTheEndOfActivityInstances(bool end, string suffix)
        {
            NavigationContextFree context = new NavigationContextFree();
            context.EndOfActivityInstances = end;

            Assert.Equal(NavigationMode.Free, context.Mode);
            Assert.Contains("M=Free", context.ToString());
            Assert.EndsWith(suffix, context.ToString());
        }
    }

    public class ActivityContentTests
    {
        [Fact]
        public void Activity_BaseMembersTravelWithTheDerivedContract()
        {
            ActivityQuestion activity = new ActivityQuestion();
            activity.CourseLanguage = "en-GB";
            activity.NumberOfSubActivities = 1;
            Link link = new Link();
            link.ActivityType = ActivityType.VideoSupport;
            activity.Links.Add(link);

            DataContractSerializer serializer = new DataContractSerializer(typeof(ActivityQuestion));
            ActivityQuestion copy;
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, activity);
                stream.Position = 0;
                copy = (ActivityQuestion)serializer.ReadObject(stream);
            }

            Assert.Equal("en-GB", copy.CourseLanguage);
            Assert.Equal(1, copy.NumberOfSubActivities);
            Assert.Equal(ActivityType.VideoSupport, Assert.Single(copy.Links).ActivityType);
        }
    }
}
