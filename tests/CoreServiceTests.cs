using System;
using System.Linq;
using VelveFen.Cipher.Core;
using VelveFen.Cipher.Core.Services;
using Xunit;

namespace VelveFen.Tests
{
    public class CoreServiceTests
    {
        static T Get<T>(EltarioServiceProvider provider) where T : class
        {
            return (T)provider.GetService(typeof(T));
        }

        [Fact]
        public void ServicesOfALoggedInSessionReachTheServerAndComeBack()
        {
            EltarioServiceProvider provider = TestSession.LogIn();
            try
            {
                IWordMeaningService meanings = Get<IWordMeaningService>(provider);
                // ID -1 marks a new meaning. The returned copy carries the ID the server gave it.
                MeaningInfo created = meanings.CreateCustomMeaning(new MeaningInfo(-1, "a written message", "General", "Noun", false, "", 1, 0), "letter");
                Assert.Contains(meanings.GetAllMeanings("letter", ""), m => m.ID == created.ID && m.Meaning == "a written message");

                ISessionService session = Get<ISessionService>(provider);
                LanguageInfo french = Get<IReferenceListService>(provider).GetUILanguages().Single(l => l.ID == 2);
                session.DocumentLanguage = french;
                session.UILanguage = french;
                // UpdateSession sends both language changes. Only after it does the text flag read
                // "[fr]" and translations come back in French.
                session.UpdateSession(false);
                Assert.Equal("[fr]", Get<IEltarioTextService>(provider).SetL10nStartFlag(""));
                Assert.Equal(new[] { "Annuler" }, Get<ITranslationService>(provider).TranslateEltarioText(new[] { "Cancel" }));
                Assert.Equal("Sens", Get<ITranslationService>(provider).TranslateEltarioText("Meaning"));
            }
            finally
            {
                TestSession.LogOut();
            }
        }

        [Fact]
        public void WithoutASessionServiceCallsAreRefused()
        {
            EltarioServiceProvider provider = TestSession.LogIn();
            // The provider is kept past logout, so its services still exist. Calls are refused
            // with an error naming the service method.
            TestSession.LogOut();

            EltarioException e = Assert.ThrowsAny<EltarioException>(() => Get<IWordMeaningService>(provider).GetAllMeanings("house", ""));
            Assert.Contains("WordMeaningService.GetAllMeanings", e.Message);
        }
    }
}
