using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Tornevel.Domain.Registration;
using Xunit;

namespace Tornevel.Tests
{
    /// <summary>
    /// Each test starts on a clean machine: the registration record lives in a fresh folder.
    /// </summary>
    public class RegistrationTests : IDisposable
    {
        private readonly string originalFolder = RegistrationInfo.Folder;

        public RegistrationTests()
        {
            RegistrationInfo.Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        }

        public void Dispose()
        {
            if (Directory.Exists(RegistrationInfo.Folder))
            {
                Directory.Delete(RegistrationInfo.Folder, true);
            }

            RegistrationInfo.Folder = this.originalFolder;
        }

        [Fact]
        public void CleanMachineIsUnregisteredAndStartsItsTrial()
        {
            Assert.Equal(RegistrationInfoStatus.NotLoad, RegistrationInfo.Instance.Status);
            Assert.False(RegistrationClass.CheckRegistration());

            Assert.False(RegistrationClass.IsTrialDaysOver);
            Assert.Equal(RegistrationClass.TrialDays, RegistrationClass.TrialDaysLeft);
            Assert.Equal(RegistrationInfoStatus.NotRegistered, RegistrationInfo.Instance.Status);
            Assert.Equal(UserInformation.GetPcNumber(), RegistrationInfo.Instance.PcNumber);
            Assert.Contains("Номер ПК: " + UserInformation.GetPcNumber(), new UserInformation().GetUserInformationFileData());
        }

        [Theory]
        [InlineData("")]
        [InlineData("<Facility/>")]
        public void UnreadableRecordIsBroken(string content)
        {
            Directory.CreateDirectory(RegistrationInfo.Folder);
            File.WriteAllText(Path.Combine(RegistrationInfo.Folder, "registration.xml"), content);

            Assert.Equal(RegistrationInfoStatus.SignVerifyError, RegistrationInfo.Instance.Status);
        }

        [Fact]
        public void FirstStartAfterNowEndsTheTrial()
        {
            Assert.False(RegistrationClass.IsTrialDaysOver);
            string path = Path.Combine(RegistrationInfo.Folder, "registration.xml");
            XDocument record = XDocument.Load(path);
            record.Descendants().Single(e => e.Name.LocalName == "FirstStartUtc").Value =
                XmlConvert.ToString(DateTime.UtcNow.AddDays(5), XmlDateTimeSerializationMode.Utc);
            record.Save(path);

            Assert.Equal(0, RegistrationClass.TrialDaysLeft);
            Assert.True(RegistrationClass.IsTrialDaysOver);
        }

        [Fact]
        public void MalformedKeysFailTheFormatCheck()
        {
            Assert.True(RegistrationClass.CheckRegistrationKeyFormat("ABCDE-12345-FGHIJ-67890-KLMNO"));
            Assert.False(RegistrationClass.CheckRegistrationKeyFormat("abcde-12345-fghij-67890-klmno"));
            Assert.False(RegistrationClass.CheckRegistrationKeyFormat("ABCDE-12345-FGHIJ-67890"));
            Assert.False(RegistrationClass.CheckRegistrationKeyFormat(null));
        }

        [Fact]
        public void WellFormedKeyIsRefusedAndNotStored()
        {
            Assert.False(RegistrationClass.Register("ABCDE-12345-FGHIJ-67890-KLMNO"));

            Assert.Null(RegistrationInfo.Instance.Key);
            Assert.Equal(RegistrationInfoStatus.NotRegistered, RegistrationInfo.Instance.Status);
            Assert.False(RegistrationClass.CheckRegistration());
        }
    }
}
