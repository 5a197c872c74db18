using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlServerCe;
using System.IO;
using System.Data;
using System.Threading;


/*
 - questa dll effettua le operazioni di connect, update, disconnect sulla base dati (SQL Server CE)
 - la modalità di funzionamento di questa dll è la seguente:
 - la dll viene istanziata con uno dei 2 costruttori pubblici (1 con il ProductId e 1 con la cartella della base dati)
 - successivamente viene invocato il metodo pubblico ExecuteUpdate.
 - il metodo interroga la tabella _version (che è parte integrante della base dati) per reperire l'attuale versione dei dati
    contenuti nel db.
 - Di seguito viene fatta la query nella dll con namespace ...TellMeMore.DataAccess.Updater.Scripts per chiedere eventuali script di aggiornamento da applicare alla base dati
    (dipendenti dal valore rilevato in _version)
 - Una prima invocazione al metodo Connect viene fatta per determinare se la base dati è cifrata o no.
 - Se la base dati è cifrata tramite la solite query_string attualmente in uso (tranne in caso di pasword diverse) si stabilisce la corretta.
 - Se la base dati è in chiaro viene stabilita la connessione e viene attivata la flag _needPwdChange su TRUE per indicare al client 
    che sarebbe bene modificare la pwd di accesso al db.
 - Se l'attività di ExecuteUpdate si conclude con successo viene chiamato il metodo di ChangeDbPassword che si assicura che la 
    base dati sia criptata.
 - Questo metodo, al termine avrà effettuato la seguente sequenza:
   -> rilascio connessione alla base dati
   -> avrà istanziato SqlCeEngine
   -> avrà chiamato il metodo Compact e ricompattato in un file esterno tmmCPT la base dti criptandola
   -> avrà rilasciato l'istanza di SqlCeEngine
   -> avrà cancellato il file di base data in chiaro
   -> avrà rinominato il nuovo file in tmm.sdf
 - Se una qualunque delle fasi sopra descritte fallisce, il metodo ExecuteUpdate ripristina la copia di backup;
    in ogni caso il file di backup viene cancellato.

*/

namespace Selvivik.TellMeMore.DataAccess.Updater
{
    /// <summary>
    /// Runs one in-place upgrade per ExecuteUpdate call; the database file path is fixed at
    /// construction.
    /// </summary>
    public class Update
    {

        #region Events

        public event UpdateEventHandler UpdateAction; 

        #endregion

        #region Members

        private const string cnx1 = "Data Source ='[SDF]';Persist Security Info=False; Password ='<legacy-db-password>'";
        private const string cnx2 = "Data Source ='[SDF]';Persist Security Info=False; Password ='<db-password>'";
        private string _productId;
        private string _databaseFile;
        private Collection<Collection<string>> _scripts;
        private SqlCeConnection _cnx;
        private bool _needPwdChange;

        #endregion

        #region Constructor

        //costruttore privato (nessuno dovrebbe utilizzarlo)
        private Update() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="directory"></param>
        public Update (DirectoryInfo directory)
        {
            // A missing directory is rejected here before any path is built from it.
            if (!directory.Exists)
            {
                throw new ArgumentNullException("The directory provided doesn't exist");
            }

            _productId = string.Empty;
            _scripts = new Collection<Collection<string>>();
            _needPwdChange = false;

            try
            {
                // Throws FileNotFoundException when tmm.sdf is absent, so a constructed instance
                // always points at an existing file.
                GetDatabase(directory.FullName);
                
                _cnx = null;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="productId"></param>
        public Update(string productId)
        {
            if (String.IsNullOrEmpty(productId))
            {
                throw new ArgumentNullException("The productId cannot be null or empty.");
            }

            _productId = productId;
            _scripts = new Collection<Collection<string>>();
            _needPwdChange = false;

            try
            {
                //reperisco il percorso del file database
                GetDatabase(null);

                //inizializzo _cnx a null
                _cnx = null;
            }
            catch (FileNotFoundException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Copies nothing; handlers run inline, so an exception thrown by a handler propagates into
        /// ExecuteUpdate.
        /// </summary>
        protected virtual void OnUpdateAction(UpdateEventArgs e) 
        {
            if (UpdateAction != null) 
            {
                UpdateAction(this, e);
            }
        }

        /// <summary>
        /// Main algorithm
        /// </summary>
        public void ExecuteUpdate()
        {

            // Set on every failure path; when true, the finally block restores the backup instead
            // of keeping the upgraded file.
            bool matrix = false;

            try
            {
                #region Save the database

                //effettuo il backup della base dati
                SaveDatabase();

                #endregion

                #region Database connection
                //effettuo una prima connessione alla base dati e capisco se è stata cifrata.
                //in questo caso _needPwdChange sarà false, altrimenti sarà true.
                if (Connect())
                { 
                #endregion

                    #region Database version check and update

                    //effettuo la query per reperire la versione corrente della base dati
                    _scripts = Scripts.GetScripts(GetVersion());

                    //controllo se ci sono degli script di aggiornamento e in caso li eseguo.
                    if (_scripts != null)
                    {
                        #region Executing scripts

                        //aggiungo una unità al count degli items se è prevista la modifica della password al termine dell'aggiornamento
                        if (_needPwdChange == true)
                        {
                            // One extra item accounts for the compaction step, e.g. 3 scripts
                            // report 4 items, the last with index 3.
                            OnUpdateAction(new UpdateEventArgs(UpdateEventType.TotalItems, _scripts.Count + 1, ActionType.InternalMessage));
                        }
                        else
                        {
                            OnUpdateAction(new UpdateEventArgs(UpdateEventType.TotalItems, _scripts.Count, ActionType.InternalMessage));
                        }

                        if (_scripts.Count > 0)
                        {
                            //message events like these are used to determine the begin and the end of updating operations
                            OnUpdateAction(new UpdateEventArgs(UpdateEventType.UpdateStarting, ActionType.InternalMessage));

                            for (int i = 0; i < _scripts.Count; i++)
                            {
                                // Value is the zero-based script index, so indices run 0 to
                                // Count-1.
                                OnUpdateAction(new UpdateEventArgs(UpdateEventType.ItemExecutionStarted, i, ActionType.VersionUpdate));

                                ExecuteScript(_scripts[i]);

                                OnUpdateAction(new UpdateEventArgs(UpdateEventType.ItemExecuted, i, ActionType.VersionUpdate));
                            }
                        }

                        #endregion

                    }

                    #endregion

                }
                else
                {
                    // Connect only returns false without throwing, which still must count as a
                    // failure so the backup is restored.
                    matrix = true;
                    throw new Exception("Unable to connect to the database.");
                }
            }
            catch (SqlCeException ex)
            {
                matrix = true;
                // Wraps the SQL CE error; the inner exception keeps the original details.
                throw (new Exception("Database Error. " + ex.Message, ex));
            }
            catch (ArgumentException)
            {
                matrix = true;
                throw;
            }
            catch (Exception)
            {
                matrix = true;
                throw;
            }
            finally
            {
                //mi disconnetto dalla base dati (con la vecchia password)
                CloseConnection();

                // Gives the engine time to release the file before it is compacted or overwritten.
                Thread.Sleep(200);

                try
                {
                    #region Change database password

                    //solo in questo caso cml la base dati era in chiaro, procedo alla sua cifratura con 
                    //la nuova password 
                    if (matrix == false && _needPwdChange == true)
                    {

                        // Uses _scripts.Count as the index, so the compaction item follows the
                        // last script index.
                        OnUpdateAction(new UpdateEventArgs(UpdateEventType.ItemExecutionStarted, _scripts != null ? _scripts.Count : 0, ActionType.DatabaseCompaction));

                        ChangeDbPassword();

                        OnUpdateAction(new UpdateEventArgs(UpdateEventType.ItemExecuted, _scripts != null ? _scripts.Count : 0, ActionType.DatabaseCompaction));

                    } 
                    #endregion
                }
                catch (Exception)
                {
                    matrix = true;
                    throw;
                }
                finally
                {
                    #region Backup management

                    // Restore must come before the backup is deleted, otherwise the copy is lost.
                    if (matrix)
                    {
                        RestoreDatabase();
                    }

                    //alla fine mi assicuro sempre che venga cancellata la copia di database
                    DeleteDatabaseCopy();

                    // Exactly one of the two end events is raised on every run, after the backup
                    // is gone.
                    if (!matrix)
                    {
                        //messaggio di fine aggiornamento database con successo
                        OnUpdateAction(new UpdateEventArgs(UpdateEventType.UpdateEndedSuccessfully, ActionType.InternalMessage));
                    }
                    else
                    {
                        //messaggio di fine aggiornamento database con errori
                        OnUpdateAction(new UpdateEventArgs(UpdateEventType.UpdateAborted, ActionType.InternalMessage));
                    }

                    #endregion
                }
            }

        }
        #endregion

        #region Private methods

        #region Database and backup utilities
        //cerco la base dati 
        //eseguo una eccezione FileNotFound
        private void GetDatabase(string directory)
        {

            //se non ho specificato alcun percorso lo calcolo
            if (string.IsNullOrEmpty(directory))
            {
                //calcolo il path della cartella dei dati dell'applicazione
                _databaseFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Selvivik\";
                
                //aggiungo il productId
                _databaseFile = _databaseFile + _productId + @"\db\tmm.sdf";
            }
            else //è stato specificato il percorso del file.
            {
                // Only the file name tmm.sdf is appended; the directory itself is not searched
                // further.
                _databaseFile = directory + @"\tmm.sdf";
            }

            //controllo eventuali errori:
            //- file database non trovato (se tutta la catena di percorsi è sbagliata o il productId lo è)
            //- percorso dati applicazione non trovato
            if (!File.Exists(_databaseFile))
            {
                throw new FileNotFoundException("Unable to find the database file named " + _databaseFile);
            }
        }

        //salvo il file di database originale fino a che l'operazione di aggiornamento è successo
        private void SaveDatabase()
        {
            //effettuo una copia del file di database
            FileInfo fi = new FileInfo(_databaseFile);

            // Overwrites any backup left from an earlier run, so the copy always matches the file
            // as it is now.
            fi.CopyTo(_databaseFile + "SAV", true);

            fi = null;

        }

        //cancello il backup delgi avvenuto
        private void DeleteDatabaseCopy()
        {
            // File.Delete does not throw when the backup is absent, e.g. when SaveDatabase itself
            // failed.
            File.Delete(_databaseFile + "SAV");
        }

        //ripristino il vecchio database
        private void RestoreDatabase()
        {
            FileInfo fi = new FileInfo(_databaseFile + "SAV");
            // Overwrites the working file; fails if the connection still holds it open, which is
            // why the connection is closed first.
            fi.CopyTo(_databaseFile, true);
        }


        #endregion

        //az1: tento la connessione con la nuova password (quindi base dati cifrata da questo dll)
        //az2: se fallisco, tento la connessione con la vecchia software di cifratura (quindi base dati cifrata)
        //az3: se fallisco eseguo una eccezione
        private bool Connect()
        {
            // Only ever true on return; every connection failure leaves through an exception
            // instead.
            bool ret = false;
            _cnx = new SqlCeConnection();

            try             
            {

                //provo la prima connessione con la nuova stringa di cifratura
                _cnx.ConnectionString = cnx2.Replace("[SDF]", _databaseFile);
                try
                {
                    _cnx.Open();
                    ret = true;
                }
                catch (SqlCeException)
                {
                    //calcolo la seconda get string (con la password in chiaro)
                    _cnx = new SqlCeConnection();
                    // Any SqlCeException on the first attempt leads here, not only a wrong
                    // password.
                    _cnx.ConnectionString = cnx1.Replace("[SDF]", _databaseFile);
                    //provo la seconda connessione
                    _cnx.Open();
                    ret = true;

                    //setto la flag a true per indicare la necessità di un successivo
                    //cambiamento della pwd
                    _needPwdChange = true;
                }
                

            }
            catch (SqlCeException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            
            return ret;
        }

        //close the sql connation
        private void CloseConnection()
        {
            if (_cnx != null)
            {
                if (_cnx.State == System.Data.ConnectionState.Open)
                {
                    _cnx.Close();
                }
            }
            // Cleared even when already closed, so a later call is harmless.
            _cnx = null;
        }

        /// <summary>
        /// Compacts the database into a copy encrypted with the current password and replaces the original file with it.
        /// </summary>
        //eseguo i seguenti step
        //az1: ottengo le due connection string
        //az2: istanzio l'oggetto SqlCeEngine con connection string con la vecchia pwd
        //az3: creo un file temporaneo DbNameCPT.sdf in cui compatto i dati della base dati attuale criptandola con la nuova pwd
        //az4: disconnetto 
        //az5: cancello il vecchio file
        //az6: rinomino dbNameCPT.sdf in dbName.sdf
        private void ChangeDbPassword()
        {
            try
            {
                
                // The source is read with the legacy password; this step only runs after Connect
                // needed that password.
                string cnx1String = cnx1.Replace("[SDF]", _databaseFile);
                // The compacted copy goes to a sibling file with the CPT suffix, encrypted with
                // the current password.
                string cnx2String = cnx2.Replace("[SDF]", _databaseFile + "CPT");

                //calcolo il percorso del file di compattazione temporaneo (dbNameCPT).
                if (File.Exists(_databaseFile + "CPT"))
                {
                    // Compact fails if the target exists, so a leftover from an earlier run is
                    // removed first.
                    File.Delete(_databaseFile + "CPT");
                }

                //sono arrivato al database scei dati aggiornati
                SqlCeEngine sCE = new SqlCeEngine(cnx1String);

                //compatto i dati contenuti nel database in un nuovo file creandone un altro, togliendo 
                //fragmentation e criptando i dati contenuti al suo interno
                sCE.Compact(cnx2String);

                //faccio il dispose di SqlCeEngine
                sCE.Dispose();

                //concedo 200 millisecondi per liberare il file
                Thread.Sleep(200);

                //cancello il file precedente
                File.Delete(_databaseFile);

                //rinomino dbNameCPT.sdf in dbName.sdf 
                File.Move(_databaseFile + "CPT", _databaseFile);
            }
            catch (SqlCeException ex)
            {
                throw new Exception("Database exception while changing db password. ", ex);
            }
            catch (Exception)
            {
                throw;
            }

            // Only reached when the swap succeeded, so the flag stays set on failure.
            _needPwdChange = false;
        }

        //metodo che restituisce la versione corrente del db.
        private string GetVersion()
        {
            string version = "";
            string query = @"SELECT version FROM _version";

            using (SqlCeCommand cm = new SqlCeCommand(query, _cnx))
            {
                // Throws InvalidCastException if the column is not a string; ExecuteScalar gives
                // null when the table is empty.
                version = (string)cm.ExecuteScalar();
            }

            return version;
        }

        /// <summary>
        /// Runs each statement in order on the open connection, with no transaction, so a failure
        /// midway leaves earlier statements applied until the backup is restored.
        /// </summary>
        private void ExecuteScript(Collection<string> script)
        {
            if (script.Count > 0)
            {
                for (int j = 0; j < script.Count; j++)
                {
                    using (SqlCeCommand cm = new SqlCeCommand(script[j], _cnx))  
                    {
                        cm.ExecuteNonQuery();
                    }
                }
            }
        }
#endregion
    }
}
